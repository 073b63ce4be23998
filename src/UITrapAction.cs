using UnityEngine;

/// <summary>
/// A trap overlay of the play screen: it closes itself after actionTime seconds of unpaused play,
/// and the trap sound stops when no trap overlay is left open.
/// </summary>
public class UITrapAction : UIBaseDlg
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
