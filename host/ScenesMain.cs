using UnityEngine;
using UnityEngine.UI;

public partial class GameHost
{
	/// <summary>
	/// EngineHost.SceneBuilder: every other name is a stage scene (a MapRecord.path).
	/// </summary>
	void BuildScene(string name)
	{
		m_sceneToStart = true;
		switch (name)
		{
		case "MainScene": BuildMain(name); break;
		case "RoomScene": BuildRoom(); break;
		default: BuildStage(name); break;
		}
	}

	/// <summary>
	/// The main menu with the option dialog and the dialogs it opens.
	/// </summary>
	void BuildMain(string name)
	{
		GameObject root = SceneKit.Root(name);
		Camera uiCamera;
		GameObject ui = SceneKit.UiRoot(root, out uiCamera);

		UIMainDlg main = SceneKit.Add<UIMainDlg>("UIMainDlg", ui);
		GameObject m = main.gameObject;
		main.curtain = SceneKit.Many<Animation>(m, "curtain_left", "curtain_right");
		SceneKit.Auto(main);
		main.btnStageGroup = SceneKit.Many<Button>(m, SceneKit.Names("btnStageGroup", 4, 1));
		main.stageLevelTalk = SceneKit.Dlg<UIStageLevelTalk>("stageLevelTalk", m);
		SceneKit.Dlg<UIShowRankScore>("rankScore", ui).img = SceneKit.Many<GameObject>(ui, SceneKit.Names("rankScore_", 3, 1));
		main.optionDlg = SceneKit.Dlg<UIOptionDlg>("optionDlg", m);
		main.languageDlg = SceneKit.Dlg<UILanguageDlg>("languageDlg", m);
		main.languageDlg.btnLanguage = SceneKit.Many<Button>(main.languageDlg.gameObject, "btnKorean", "btnEnglish");
		main.languageDlg.languageList = new SystemLanguage[] { SystemLanguage.Korean, SystemLanguage.English };
		main.touchMoveDlg = SceneKit.Dlg<UITouchMoveDlg>("touchMoveDlg", m);
		main.bugDlg = SceneKit.Dlg<UIBugDlg>("bugDlg", m);
		// One kind of bug at a time, the first one chosen.
		main.bugDlg.toggleBugType = SceneKit.Many<Toggle>(main.bugDlg.gameObject, SceneKit.Names("toggleBugType", 3));
		main.bugDlg.toggleBugType[1].isOn = main.bugDlg.toggleBugType[2].isOn = false;

		SceneKit.Dlg<UIMsgBoxMgr>("UIMsgBoxMgr", ui, "loading");
		root.SetActive(true);
	}
}
