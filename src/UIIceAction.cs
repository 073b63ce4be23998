using UnityEngine;

/// <summary>
/// Ice trap overlay: while open the camera can't be dragged (GameLogicMgr asks
/// UIPlayDlg.IsIceAction). Closes itself after actionTime seconds of unpaused play.
/// </summary>
public class UIIceAction : UIBaseDlg
{
	public float actionTime = 5f;

	float m_time = 0f;

	public override void Open()
	{
		base.Open();
		m_time = 0f;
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
