/// <summary>
/// Ice trap overlay: while open the camera can't be dragged (GameLogicMgr asks
/// UIPlayDlg.IsIceAction).
/// </summary>
public class UIIceAction : UIBaseDlg
{
}
