using UnityEngine;

/// <summary>
/// Light trap overlay: smoke (imgSmog) hides the stage. SetImgSmog(true) opens it; it closes
/// itself after actionTime seconds of unpaused play.
/// </summary>
public class UILightAction : UIBaseDlg
{
	public GameObject imgSmog;
	public float actionTime = 5f;

	float m_time = 0f;

	public override void Open()
	{
		base.Open();
		m_time = 0f;
	}

	public void SetImgSmog(bool _isShow)
	{
		if (_isShow)
			Open();
		if (null != imgSmog)
			imgSmog.SetActive(_isShow);
	}

	void Update()
	{
		if (null != GameLogicMgr.instance && GameLogicMgr.instance.isPause)
			return;

		m_time += Time.deltaTime;
		if (m_time < actionTime)
			return;

		Close();
		if (null != UIPlayDlg.instance && false == UIPlayDlg.instance.IsIceAction()
			&& false == UIPlayDlg.instance.IsLightAction() && false == UIPlayDlg.instance.IsPoisonAction())
			UIPlayDlg.instance.StopTrap();
	}
}
