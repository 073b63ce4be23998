/*
 * A room entity shown as a box. Touching it opens a confirm prompt and hides the box; the prompt's
 * callback hands out one of four random rewards. While it is shown, the box hides itself after
 * more than 120 seconds.
 */
using UnityEngine;

public class RoomBox : RoomEntity
{
	public void Close()
	{
		gameObject.SetActive(false);
	}

	public void Open()
	{
		gameObject.SetActive(true);
		// Resets the lifetime so that each Open gets a full 120 seconds.
		m_time = 0;
	}

	float m_time = 0;

	public override void AwakeLogic()
	{
		// Puts a RoomEntityCollier on the first child collider so that trigger handlers such as
		// RoomBlackSeedCollier can find this entity. With no collider, nothing is added.
		Collider t_collider = gameObject.GetComponentInChildren<Collider>();
		if (null != t_collider)
		{
			RoomEntityCollier t_addCollier = t_collider.gameObject.AddComponent<RoomEntityCollier>();
			t_addCollier.roomEntity = this;
		}
		
	}


	public override void Touch ()
	{
		MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(XcSingleton<TableMgr>.Instance.stringTable.GetText(99), UIMsgBox.eBTN_TYPE.OK_CANCEL_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, OnEventBox, null, null);

		// The box hides right after the prompt opens, whichever button is chosen later.
		Close();
	}



	void OnEventBox()
	{
		XcSingleton<GameInfoMgr>.Instance.isRandomBoxClick = true;
		// Random.Range(0, 100) returns 0–99, so each "< 50" test is an even split. The four
		// outcomes are ad gold, ad seed, direct seed and direct gold, at 25% each.
		if (Random.Range(0, 100) < 50)
		{
			if (Random.Range(0, 100) < 50)
			{
				AdMgr.Instance.ShowAds(eREWARD_TYPE.gold, XcSingleton<Define>.Instance.random_reward_gold_showAds);
			}
			else
			{
				AdMgr.Instance.ShowAds(eREWARD_TYPE.seed, XcSingleton<Define>.Instance.random_reward_seed_showAds);
			}
		}
		else
		{
			if (Random.Range(0, 100) < 50)
			{
				XcSingleton<GameInfoMgr>.Instance.gameData.AddSeed(XcSingleton<Define>.Instance.random_reward_seed_noShowAds);
				MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(19),  MathUtil.GetGoldString(XcSingleton<Define>.Instance.random_reward_seed_noShowAds)), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
			}
			else
			{
				XcSingleton<GameInfoMgr>.Instance.gameData.AddGold(XcSingleton<Define>.Instance.random_reward_gold_noShowAds);
				MonoSingletonBase<UIMsgBoxMgr>.instance.OpenMsgBox(string.Format(XcSingleton<TableMgr>.Instance.stringTable.GetText(20),  MathUtil.GetGoldString(XcSingleton<Define>.Instance.random_reward_gold_noShowAds)), UIMsgBox.eBTN_TYPE.OK_BTN, UIMsgBoxMgr.eMSG_BOX_TYPE.normal, null, null, null);
			}
		}
	}

	public override void UpdateLogic()
	{
		base.UpdateLogic();


		// Time builds up only while UpdateLogic is being called.
		m_time += Time.deltaTime;

		if (m_time > 120f)
		{
			Close();
		}


	}
}
