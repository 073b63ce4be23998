/*
 * Runs the game from typed commands. Boot sets GAME_SERVER_URL to a local server's address and
 * fills in GAME_DATA_DIR if it is empty, then hands BuildScene to EngineHost and opens the main
 * scene. Execute splits each command on whitespace, dispatches it in Run and returns whatever
 * EngineHost.Print wrote meanwhile. Each input becomes a mouse state, a key press or a direct
 * component call, and is followed by Frame, which advances one FrameTime and prints newly shown
 * message boxes; RunUntilLoaded then steps until scene loads settle. Find and Named locate active
 * components by name path, and Show prints a snapshot of the game state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The device and the engine's part: starts the server stand-in, builds each scene the game
/// loads, runs frames at 30 fps and turns typed commands into taps, drags, presses and keys.
/// </summary>
public partial class GameHost
{
	/// <summary>
	/// Each Frame advances engine time by exactly this much, whatever real time passes, and wait
	/// converts seconds into a count of these steps.
	/// </summary>
	public const float FrameTime = 1f / 30f;
	public const int ScreenWidth = 720, ScreenHeight = 1280;

	// The screens themselves, always there in their scene (the rest are dialogs over them).
	static readonly Type[] s_screens = { typeof(UIMainDlg), typeof(UIPlayDlg), typeof(UIRoomDlg), typeof(UISkillSlotDlg) };

	// Set when a frame has built a scene whose scripts have not started yet.
	bool m_sceneToStart;
	/// <summary>
	/// Holds the instance IDs of message boxes Frame has already printed. It is never cleared, so a
	/// box object that is hidden and shown again is not printed a second time.
	/// </summary>
	HashSet<int> m_seenBoxes = new HashSet<int>();

	/// <summary>
	/// The environment variables are set before CheckLoad or any scene runs. An existing
	/// GAME_DATA_DIR is kept; otherwise it becomes the absolute path of gamedata under the working
	/// directory. SceneBuilder is assigned before the first scene is opened, and RunUntilLoaded
	/// makes Boot return only once that scene has loaded and started.
	/// </summary>
	public void Boot()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.StandInServer.Start());
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.GetFullPath("gamedata"));

		EngineHost.SceneBuilder = BuildScene;
		EngineHost.SetScreen(ScreenWidth, ScreenHeight);
		GameBaseMgr.Instance.CheckLoad();
		RegisterPrefabs();
		GameBaseMgr.Instance.OpenMainScene();
		RunUntilLoaded();
	}

	/// <summary>
	/// Runs one command line and returns what it printed.
	/// </summary>
	public string Execute(string line)
	{
		// Out is swapped for a StringWriter so the result holds only this command's prints. The
		// finally block restores it even when the command throws, and the exception is printed
		// into the captured text instead of reaching the caller.
		TextWriter old = EngineHost.Out;
		StringWriter sw = new StringWriter();
		EngineHost.Out = sw;
		try
		{
			// A null separator splits on any whitespace, so extra spaces between words are
			// dropped. A blank line gives no words and Run returns at once, though RunUntilLoaded
			// still runs.
			Run(line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
			RunUntilLoaded();
		}
		catch (Exception e) { EngineHost.Print("exception", e.ToString()); }
		finally { EngineHost.Out = old; }
		return sw.ToString();
	}

	void Run(string[] a)
	{
		if (a.Length == 0)
			return;
		switch (a[0])
		{
		case "start": GameBaseMgr.Instance.StartGame(Int(a, 1)); break;
		case "event": GameBaseMgr.Instance.OpenEventStageScene(Int(a, 1)); break;
		case "room": GameBaseMgr.Instance.OpenRoomScene(); break;
		case "main": GameBaseMgr.Instance.OpenMainScene(); break;
		case "wait":
			// Seconds become a rounded frame count: wait 1 gives 30 frames, wait 0.5 gives 15, and
			// wait 0.01 gives none.
			for (int i = Mathf.RoundToInt(Num(a, 1) / FrameTime); i > 0; i--)
				Frame();
			break;
		case "tap":
			Mouse(Num(a, 1), Num(a, 2), true);
			Mouse(Num(a, 1), Num(a, 2), false);
			break;
		case "drag":
			// The drag presses at the start, makes ten held moves at equal steps ending on the end
			// point, then releases there, one frame each. For example, drag 100 200 300 200 passes
			// through x 120, 140 and on up to 300 in 12 frames.
			Mouse(Num(a, 1), Num(a, 2), true);
			for (int i = 1; i <= 10; i++)
				Mouse(Mathf.Lerp(Num(a, 1), Num(a, 3), i / 10f), Mathf.Lerp(Num(a, 2), Num(a, 4), i / 10f), true);
			Mouse(Num(a, 3), Num(a, 4), false);
			break;
		case "click": Click(Arg(a, 1), a.Length > 2 ? Int(a, 2) : 1); break;
		case "toggle":
			Toggle toggle = Find<Toggle>(Arg(a, 1), 1);
			// Any word other than on switches the toggle off.
			if (null != toggle)
				toggle.isOn = Arg(a, 2) == "on";
			else
				EngineHost.Print("host", "no active toggle named " + a[1]);
			Frame();
			break;
		case "type":
			InputField field = Find<InputField>(Arg(a, 1), 1);
			// Every word after the field name is joined with single spaces, so runs of typed
			// spaces collapse and giving no words empties the field. Unlike toggle, no frame runs
			// afterwards.
			if (null != field)
				field.text = string.Join(" ", a, 2, a.Length - 2);
			else
				EngineHost.Print("host", "no active input field named " + a[1]);
			break;
		case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), Arg(a, 1), true)); Frame(); break;
		case "show": Show(); break;
		default: EngineHost.Print("host", "unknown command: " + a[0]); break;
		}
	}

	static string Arg(string[] a, int i)
	{
		if (i >= a.Length)
			throw new ArgumentException(a[0] + ": missing argument " + i);
		return a[i];
	}
	static float Num(string[] a, int i) { return float.Parse(Arg(a, i), CultureInfo.InvariantCulture); }
	static int Int(string[] a, int i) { return int.Parse(Arg(a, i), CultureInfo.InvariantCulture); }

	/// <summary>
	/// One frame; message boxes that came up are printed. While the game waits for its server,
	/// frames keep to real time (the answer takes real time to come).
	/// </summary>
	public void Frame()
	{
		// While HttpMgr is connecting, each frame also sleeps (int)(FrameTime * 1000) = 33 ms of
		// real time.
		HttpMgr http = UnityEngine.Object.FindObjectOfType<HttpMgr>();
		if (null != http && http.isConnecting)
			System.Threading.Thread.Sleep((int)(FrameTime * 1000));
		// The flag is cleared before the engine frame, so afterwards it is set only when this
		// frame built a scene, which keeps RunUntilLoaded stepping at least once more.
		m_sceneToStart = false;
		EngineHost.Frame(FrameTime);
		foreach (GameObject go in EngineHost.AllObjects)
		{
			UIMsgBox box = go.GetComponent<UIMsgBox>();
			// Only active boxes are recorded, and Add returns false for an ID already seen, so
			// each box instance prints once, when it is first found active.
			if (null != box && go.activeInHierarchy && m_seenBoxes.Add(box.GetInstanceID()))
				EngineHost.Print("msgbox", BoxText(box));
		}
	}

	/// <summary>
	/// Runs frames until no scene load is pending and the scene loaded last has started, as the
	/// engine does before the next input.
	/// </summary>
	void RunUntilLoaded()
	{
		while (EngineHost.LoadPending || m_sceneToStart)
			Frame();
	}

	void Mouse(float x, float y, bool pressed)
	{
		EngineHost.SetMouse(x, y, pressed);
		Frame();
	}

	/// <summary>
	/// Presses the K-th active button (or flips the toggle) of that name; "a/b" names b under a.
	/// </summary>
	void Click(string name, int nth)
	{
		// A button wins over a toggle of the same name. Toggles are searched only when no active
		// button matches, and k counts matches of that one type.
		Button button = Find<Button>(name, nth);
		Toggle toggle = null == button ? Find<Toggle>(name, nth) : null;
		// The checks run in order: not interactable, then covered by the object UICover.Over
		// returns, and only then is onClick invoked directly, bypassing pointer input. A frame
		// runs whatever the outcome.
		if (null != button && false == button.interactable)
			EngineHost.Print("host", name + " is not interactable");
		else if (null != button && null != UICover.Over(button.gameObject))
			EngineHost.Print("host", name + " is covered by " + UICover.Over(button.gameObject).name);
		else if (null != button)
			button.onClick.Invoke();
		else if (null != toggle)
			toggle.isOn = !toggle.isOn;
		else
			EngineHost.Print("host", "no active button named " + name);
		Frame();
	}

	T Find<T>(string name, int nth) where T : Component
	{
		// Only active objects that carry T and match the name path are counted, in
		// EngineHost.AllObjects order. An nth of 2 skips the first match, an nth of 0 or less
		// returns the first, and too few matches give null.
		foreach (GameObject go in EngineHost.AllObjects)
		{
			T c = go.GetComponent<T>();
			if (null == c || false == go.activeInHierarchy || false == Named(go.transform, name))
				continue;
			if (--nth <= 0)
				return c;
		}
		return null;
	}

	static bool Named(Transform t, string path)
	{
		// The last part must be the object's own name, so shop/btn matches btn anywhere below an
		// object named shop, not only as its direct child.
		string[] parts = path.Split('/');
		if (t.name != parts[parts.Length - 1])
			return false;
		// Each earlier part names some ancestor, nearest first.
		for (int i = parts.Length - 2; i >= 0; i--)
		{
			// Each search resumes above the previous match, so a/b/c needs an ancestor b of c and
			// an ancestor a above that b.
			do t = t.parent; while (null != t && t.name != parts[i]);
			if (null == t)
				return false;
		}
		return true;
	}

	static string BoxText(UIMsgBox box)
	{
		StringBuilder sb = new StringBuilder();
		// The result is the title and a colon (left out when the title is null or empty), then the
		// text with newlines turned into spaces, then, in brackets, the name of each button whose
		// own object is active.
		if (null != box.title && box.title.text.Length > 0)
			sb.Append(box.title.text).Append(": ");
		sb.Append(box.text.text.Replace("\n", " "));
		foreach (Button b in new Button[] { box.btnOk, box.btnCancel, box.btnCenterOk })
			if (null != b && b.gameObject.activeSelf)
				sb.Append(" [").Append(b.name).Append("]");
		return sb.ToString();
	}

	/// <summary>
	/// The scene, logic state, wave, stars, purses, open boxes and dialogs, and what can be tapped
	/// with its screen point.
	/// </summary>
	void Show()
	{
		GameInfoMgr info = XcSingleton<GameInfoMgr>.Instance;
		GameLogicMgr logic = MonoSingletonBase<GameLogicMgr>.instance;
		EngineHost.Print("show", "scene " + EngineHost.CurrentScene);
		if (null != logic)
		{
			StageMgr stage = MonoSingletonBase<StageMgr>.instance;
			string wave = null == stage ? "" : string.Format(CultureInfo.InvariantCulture, "  wave {0}/{1}  stars {2}  time {3:0.0}/{4:0}",
				logic.getWaveIdx + 1, stage.stageWaveList.Length, logic.getStar, logic.playTime, logic.maxPlayTime);
			EngineHost.Print("show", "logic " + logic.getLogicMgr.getCurStateType + (logic.isPause ? " (paused)" : "") + wave);
			if (null != stage && null != logic.cameraParent)
				EngineHost.Print("show", string.Format(CultureInfo.InvariantCulture, "camera turn {0:0.0} height {1:0.0}",
					logic.cameraParent.eulerAngles.y, logic.cameraParent.position.y));
		}
		EngineHost.Print("show", string.Format(CultureInfo.InvariantCulture, "gold {0}  seed {1}  sunshine {2:0.0}",
			info.gameData.getGold, info.gameData.getSeed, (float)info.gameData.sunshine));

		List<string> open = new List<string>();
		foreach (GameObject go in EngineHost.AllObjects)
		{
			if (false == go.activeInHierarchy)
				continue;
			UIMsgBox box = go.GetComponent<UIMsgBox>();
			UIRoomTalk roomTalk = go.GetComponent<UIRoomTalk>();
			UIStageLevelTalk stageTalk = go.GetComponent<UIStageLevelTalk>();
			if (null != box)
				EngineHost.Print("show", "msgbox " + BoxText(box));
			if (null != roomTalk || null != stageTalk)
				EngineHost.Print("show", "talk " + (null != roomTalk ? roomTalk.textTalk : stageTalk.textTalk).text.Replace("\n", " "));
			// A component counts as open when its type name ends in Dlg, except for the four
			// screen types, or when it is a trap overlay; a UIReadyCount adds its text. An object
			// with two such components is listed twice.
			foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
				if ((mb.GetType().Name.EndsWith("Dlg") || mb is UIIceAction || mb is UILightAction || mb is UIPoisonAction) && Array.IndexOf(s_screens, mb.GetType()) < 0)
					open.Add(go.name);
				else if (mb is UIReadyCount count)
					open.Add(go.name + " " + count.textText.text);
		}
		if (null != MonoSingletonBase<UIMsgBoxMgr>.instance && null != MonoSingletonBase<UIMsgBoxMgr>.instance.loading)
			open.Add("loading");
		if (open.Count > 0)
			EngineHost.Print("show", "open " + string.Join(" ", open));

		UIPanelMgr panel = MonoSingletonBase<UIPanelMgr>.instance;
		if (null != panel && panel.rewardPanel.activeInHierarchy)
			EngineHost.Print("show", "reward " + panel.textReward.text);

		Camera cam = Camera.main;
		if (null == logic || null == cam)
			return;
		foreach (StageSlot slot in logic.waveRightList)
		{
			Collider col = null == slot.stagecollider ? null : slot.stagecollider.GetComponent<Collider>();
			EngineHost.Print("show", "target " + slot.name + " type " + slot.rightType + (slot.isFinded ? " found" : " at " + Point(cam, col)));
		}
		foreach (GameObject go in EngineHost.AllObjects)
		{
			RoomEntityCollier hit = go.GetComponent<RoomEntityCollier>();
			if (null != hit && go.activeInHierarchy && null != hit.roomEntity)
				EngineHost.Print("show", "creature " + hit.roomEntity.name + (hit.roomEntity.isBlackSeed ? " (black)" : "") + " at " + Point(cam, go.GetComponent<Collider>()));
		}
	}

	static string Point(Camera cam, Collider col)
	{
		if (null == col)
			return "(no collider)";
		// The collider's bounds centre is projected into Unity screen space, with the origin at
		// the bottom-left, and rounded to whole pixels.
		Vector3 p = cam.WorldToScreenPoint(col.bounds.center);
		return Mathf.RoundToInt(p.x) + " " + Mathf.RoundToInt(p.y);
	}
}
