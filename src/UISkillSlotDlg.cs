/// <summary>
/// The play screen's skill slot panel, opened with the play dialog. No skill in it is used by the
/// game's flow, so it only opens and closes.
/// </summary>
public class UISkillSlotDlg : UIBaseDlg
{
}
