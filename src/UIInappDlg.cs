using UnityEngine.UI;

/// <summary>
/// In-app dialog of the play screen; btnClose closes it.
/// </summary>
public class UIInappDlg : UIBaseDlg
{
	public Button btnClose;

	void Awake()
	{
		btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
		btnClose.onClick.AddListener(Close);
	}
}
