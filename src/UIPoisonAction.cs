/// <summary>
/// Poison trap overlay: while open camera drags go the other way (GameLogicMgr asks
/// UIPlayDlg.IsPoisonAction).
/// </summary>
public class UIPoisonAction : UIBaseDlg
{
}
