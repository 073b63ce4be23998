using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial popup shown the first time a screen (play, room) is reached; instance is set while
/// one is open. btnClose removes it.
/// </summary>
public class UITutorialPopupDlg : MonoSingletonBase<UITutorialPopupDlg>
{
	public enum eSTATE
	{
		PLAY,
		ROOM,
	}

	public GameObject[] pages;		// one page per eSTATE
	public Button btnClose;

	/// <summary>
	/// Opens the popup for _state under _parent unless it was seen before or a popup is already
	/// open. The seen popups are bits of PlayerPrefs "tutorial", which the option dialog's
	/// tutorial button sets back to 0.
	/// </summary>
	public static void Checking(Transform _parent, eSTATE _state)
	{
		int seen = PlayerPrefs.GetInt("tutorial", 0);
		int bit = 1 << (int)_state;
		if (0 != (seen & bit))
			return;
		if (null != instance)
			return;

		GameObject go = ResUtil.CreateGameObject("UI/UITutorialPopupDlg", _parent);
		if (null == go)
			return;
		UITutorialPopupDlg dlg = go.GetComponent<UITutorialPopupDlg>();
		if (null == dlg)
		{
			Destroy(go);
			return;
		}

		dlg.Open(_state);
		PlayerPrefs.SetInt("tutorial", seen | bit);
		PlayerPrefs.Save();
	}

	public void Open(eSTATE _state)
	{
		gameObject.SetActive(true);
		for (int i = 0; i < pages.Length; ++i)
			pages[i].SetActive(i == (int)_state);
	}

	public void OnClick_Close()
	{
		instance = null;
		Destroy(gameObject);
	}

	public override void Awake()
	{
		base.Awake();
		btnClose.onClick.AddListener(SoundMgr.Instance.PlayBtnSound);
		btnClose.onClick.AddListener(OnClick_Close);
	}
}
