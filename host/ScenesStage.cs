/*
 * Builds the stage scene entirely in code. BuildStage makes a root, then a GameLogicMgr whose
 * camera rig starts in the ready state, then a StageMgr with WaveCount waves of SlotsPerWave find
 * slots, each holding a creature model. Last comes a UI root with the play dialog and UIMsgBoxMgr.
 * PlayDlg wires every sub-dialog the play dialog refers to. The creature models are looked up in
 * TableMgr's entity table, so CheckLoad must have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class GameHost
{
	public const int WaveCount = 3, SlotsPerWave = 5;

	/// <summary>
	/// A stage: the logic, three waves of find slots in front of the main camera, the play dialog
	/// with all its dialogs and the message boxes.
	/// </summary>
	void BuildStage(string name)
	{
		GameObject root = SceneKit.Root(name);
		Logic(root, eGAME_LOGIC.ready);

		StageMgr stageMgr = SceneKit.Add<StageMgr>("StageMgr", root);
		stageMgr.stageWaveList = new Stage[WaveCount];
		for (int w = 0; w < WaveCount; w++)
			stageMgr.stageWaveList[w] = Wave(stageMgr.gameObject, w);

		Camera uiCamera;
		GameObject ui = SceneKit.UiRoot(root, out uiCamera);
		PlayDlg(ui, uiCamera);
		SceneKit.Dlg<UIMsgBoxMgr>("UIMsgBoxMgr", ui, "loading");
		// Activation is the last step, after every field of the scene has been assigned.
		root.SetActive(true);
	}

	/// <summary>
	/// The game logic with its camera rig: the main camera (orthographic) looks along +z at the
	/// stage, turned and raised by the rig.
	/// </summary>
	static GameLogicMgr Logic(GameObject root, eGAME_LOGIC start)
	{
		GameLogicMgr logic = SceneKit.Add<GameLogicMgr>("GameLogicMgr", root);
		logic.startGameLogicType = start;
		logic.zoom_start = 16f;
		logic.zoom_play = 10f;
		logic.zoom_speed = 6f;
		logic.cameraParent = SceneKit.Node("cameraParent", root).transform;
		// The MainCamera tag is what Camera.main looks up, so Show's screen points are computed
		// through this camera.
		logic.playCamera = SceneKit.Cam("playCamera", logic.cameraParent.gameObject, logic.zoom_play, 30f, "MainCamera");
		logic.playCamera.gameObject.AddComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();
		logic.click_succ_effect = SceneKit.Node("click_succ_effect", root);
		return logic;
	}

	/// <summary>
	/// One wave: find slots of distinct rightType going up the screen around the turning axis,
	/// each holding a creature model (its Animation and collider).
	/// </summary>
	static Stage Wave(GameObject parent, int w)
	{
		GameObject go = SceneKit.Node("wave_" + w, parent);
		Stage stage = go.AddComponent<Stage>();
		stage.ani = go.AddComponent<Animation>();
		for (int k = 0; k < SlotsPerWave; k++)
		{
			// Five slots sit 72 degrees apart around the vertical axis at radius 3, each wave
			// turned a further 25 degrees, rising from y -5 to 5 in steps of 2.5. For w 1, k 0 the
			// angle is 25 degrees, giving x ≈ 1.27, y -5, z ≈ -2.72.
			double a = (k * 72 + w * 25) * System.Math.PI / 180;
			StageSlot slot = SceneKit.Node("slot_" + w + "_" + k, go, 3f * (float)System.Math.Sin(a), -5f + 2.5f * k, -3f * (float)System.Math.Cos(a)).AddComponent<StageSlot>();
			slot.isFindEntity = true;
			// rightType runs from 1 to 5 within a wave, so no two slots of one wave share a type.
			slot.rightType = k + 1;
			// The record index is 1 + (w*5+k) % 12: wave 0 uses records 1 to 5, wave 1 uses 6 to
			// 10, and wave 2 uses 11, 12, 1, 2 and 3.
			EntityRecord entity = XcSingleton<TableMgr>.Instance.entityTable.GetRecord(1 + (w * SlotsPerWave + k) % 12);
			Object.Instantiate(Resources.Load<GameObject>(entity.path), slot.transform);
		}
		return stage;
	}

	static void PlayDlg(GameObject ui, Camera uiCamera)
	{
		UIPlayDlg dlg = SceneKit.Dlg<UIPlayDlg>("UIPlayDlg", ui);
		GameObject d = dlg.gameObject;
		dlg.uiCamera = uiCamera;
		dlg.activeList = new GameObject[0];
		dlg.curtain = SceneKit.Many<Animation>(d, "curtain_left", "curtain_right");
		dlg.skillSlotDlg = SceneKit.Dlg<UISkillSlotDlg>("skillSlotDlg", d);
		dlg.timegauage = SceneKit.Dlg<UITimeGauage>("timegauage", d);

		UIPlayTimer timer = SceneKit.Dlg<UIPlayTimer>("playTimer", d);
		((RectTransform)timer.imgTime.transform).sizeDelta = new Vector2(400, 30);
		timer.imgTrap_ice = TrapIcons("ice");
		timer.imgTrap_poison = TrapIcons("poison");
		timer.imgTrap_light = TrapIcons("light");
		dlg.playTimer = timer;

		// The mission slots sit along the top of the screen.
		UIPlayMisstionList list = SceneKit.Dlg<UIPlayMisstionList>("misstionList", d);
		// Local y is ScreenHeight * 0.5 - 80 = 560.
		list.transform.localPosition = new Vector3(0, ScreenHeight * 0.5f - 80, 0);
		list.slotList = new UIPlayMisstionSlot[4];
		for (int i = 0; i < list.slotList.Length; i++)
		{
			list.slotList[i] = SceneKit.Dlg<UIPlayMisstionSlot>("misstionSlot_" + i, list.gameObject, "model", "model_ani");
			// Four slots sit 160 apart around the centre, at x -240, -80, 80 and 240.
			list.slotList[i].transform.localPosition = new Vector3(-240 + 160 * i, 0, 0);
		}
		dlg.misstionList = list;

		dlg.lightAction = Traps<UILightAction>(d, "lightAction");
		dlg.poisonAction = Traps<UIPoisonAction>(d, "poisonAction");
		dlg.iceAction = Traps<UIIceAction>(d, "iceAction");

		dlg.pauseDlg = SceneKit.Dlg<UIPauseDlg>("pauseDlg", d);
		dlg.readyDlg = SceneKit.Dlg<UIReadyDlg>("readyDlg", d);
		dlg.readyDlg.sprite = SceneKit.Many<GameObject>(dlg.readyDlg.gameObject, "ready", "go");

		UIResultDlg result = SceneKit.Dlg<UIResultDlg>("resultDlg", d);
		result.success = SceneKit.Many<GameObject>(result.gameObject, "success");
		result.failed = SceneKit.Many<GameObject>(result.gameObject, "failed");
		result.imgStar = SceneKit.Many<GameObject>(result.gameObject, SceneKit.Names("imgStar", 3, 1));
		dlg.resultDlg = result;

		UIEventResultDlg eventResult = SceneKit.Dlg<UIEventResultDlg>("eventResultDlg", d);
		eventResult.success = SceneKit.Many<GameObject>(eventResult.gameObject, "success");
		eventResult.failed = SceneKit.Many<GameObject>(eventResult.gameObject, "failed");
		dlg.eventResultDlg = eventResult;

		dlg.inappDlg = SceneKit.Dlg<UIInappDlg>("inappDlg", d);
		dlg.readyCount_ice = SceneKit.Dlg<UIReadyCount>("readyCount_ice", d);
		dlg.readyCount_poison = SceneKit.Dlg<UIReadyCount>("readyCount_poison", d);
		dlg.readyCount_light = SceneKit.Dlg<UIReadyCount>("readyCount_light", d);
		dlg.readyCount_heart = SceneKit.Dlg<UIReadyCount>("readyCount_heart", d);
		SceneKit.Dlg<UIPlayInput>("playInput", d);
	}

	// Three overlays of a trap kind, one per strength.
	static T[] Traps<T>(GameObject parent, string name) where T : Component
	{
		// Index i holds strength i+1, named lightAction_1 to lightAction_3 for example.
		T[] list = new T[3];
		for (int i = 0; i < list.Length; i++)
			list[i] = SceneKit.Dlg<T>(name + "_" + (i + 1), parent);
		return list;
	}

	static GameObject[] TrapIcons(string kind)
	{
		// Index i holds strength i+1, so ice loads UI/trap_ice_1, UI/trap_ice_2 and UI/trap_ice_3.
		GameObject[] list = new GameObject[3];
		for (int i = 0; i < list.Length; i++)
			list[i] = Resources.Load<GameObject>("UI/trap_" + kind + "_" + (i + 1));
		return list;
	}
}
