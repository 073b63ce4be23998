using UnityEngine;
using UnityEngine.UI;

public partial class GameHost
{
	public const int TutorialMap = 900;

	/// <summary>
	/// EngineHost.SceneBuilder: every other name is a stage scene (a MapRecord.path).
	/// </summary>
	void BuildScene(string name)
	{
		m_loads++;
		switch (name)
		{
		case "MainScene": BuildMain(name, false); break;
		case "OptionScene": BuildMain(name, true); break;
		case "RoomScene": BuildRoom(); break;
		case "TutorialScene":
			// The scene plays the tables' tutorial map.
			GameBaseMgr.Instance.SetMapRecord(TutorialMap);
			BuildStage(name);
			break;
		default: BuildStage(name); break;
		}
	}

	/// <summary>
	/// The main menu with the option dialog and the dialogs it opens. The option scene is the
	/// option dialog over an otherwise empty main dialog, opened when the scene starts.
	/// </summary>
	void BuildMain(string name, bool optionOnly)
	{
		GameObject root = SceneKit.Root(name);
		Camera uiCamera;
		GameObject ui = SceneKit.UiRoot(root, out uiCamera);

		UIMainDlg main = SceneKit.Add<UIMainDlg>("UIMainDlg", ui);
		GameObject m = main.gameObject;
		main.curtain = SceneKit.Many<Animation>(m, "curtain_left", "curtain_right");
		if (false == optionOnly)
		{
			SceneKit.Auto(main);
			main.btnStageGroup = SceneKit.Many<Button>(m, SceneKit.Names("btnStageGroup", 4, 1));
			main.stageLevelTalk = SceneKit.Dlg<UIStageLevelTalk>("stageLevelTalk", m);
			SceneKit.Dlg<UIShowRankScore>("rankScore", ui).img = SceneKit.Many<GameObject>(ui, SceneKit.Names("rankScore_", 3, 1));
		}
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
		if (optionOnly)
			SceneKit.Add<OptionSceneOpener>("OptionSceneOpener", root);
		root.SetActive(true);
	}
}

/// <summary>
/// Opens the option dialog once the option scene has started, as the main menu's option
/// button does.
/// </summary>
class OptionSceneOpener : MonoBehaviour
{
	void Start()
	{
		UIMainDlg.Instance.OpenCurtain();
		UIMainDlg.Instance.optionDlg.Open();
		UIMainDlg.Instance.optionDlg.ani.Play("in");
	}
}
