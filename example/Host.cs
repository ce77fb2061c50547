// The start: does the engine's part for the game's scripts. It makes the scenes in code (textures
// are blank placeholders), runs frames of 1/30 s, turns typed commands into what a player does and
// prints what the screen shows after each one.
using System;
using System.Linq;
using UnityEngine;
using static ButtonGUI.Buttons;
using static ElementHUD.ElementHud;
using static GameManager.Scenes;

public static class Host {
	const float _frame = 1f / 30;
	/// <summary>The GameManager's debug flags, set on it when the loading scene is made.</summary>
	static bool _allLevels, _deleteSaveData;

	public static void Main(string[] args)
	{
		// Flags are matched as whole arguments anywhere in the list, so their order does not
		// matter and any other argument is ignored.
		start(args.Contains("--all-levels"), args.Contains("--delete-save-data"));
		Console.WriteLine(screen());
		string line;
		// The run ends when the game calls Application.Quit, when input runs out, or on a line
		// reading quit; each other line is trimmed and becomes one command.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Console.WriteLine(command(line.Trim()));
	}

	/// <summary>The program starts on the splash, with the game's scenes in build order.</summary>
	public static void start(bool allLevels = false, bool deleteSaveData = false)
	{
		// Kept in fields because the scene-making methods take no arguments; loading() copies them
		// onto the GameManager each time the loading scene is made, and each call to start sets
		// both anew.
		_allLevels = allLevels;
		_deleteSaveData = deleteSaveData;
		// Cleared so that a second start does not append the scenes again. The list index is the
		// build index: race world w level l lands at 5 + 4(w-1) + (l-1), so world 1 level 3 is 7.
		Application.scenes.Clear();
		Application.scenes.Add(("0.LoadingAssests", loading));
		Application.scenes.Add(("1.MainMenu", mainMenu));
		Application.scenes.Add(("2.SelectWorld", selectWorld));
		Application.scenes.Add(("3.SelectLevel", selectLevel));
		Application.scenes.Add(("4.Settings", settings));
		for (int world = 1; world <= 5; world++)
			for (int level = 1; level <= 4; level++)
				Application.scenes.Add(("Race world " + world + " level " + level, race));
		// The splash gets index -1 and is not in the list, so neither form of LoadLevel can bring
		// it back.
		Application.start("Splash", () => make("Logo").AddComponent<logoMitato>()._timeStamp = 2);
	}

	/// <summary>Runs one command and the frames it takes; returns the screen, or why nothing was done.</summary>
	public static string command(string line)
	{
		// Split into at most two parts, so the name after the command word may itself hold spaces;
		// a bare command leaves the name empty.
		string[] words = line.Split(' ', 2);
		string name = words.Length > 1 ? words[1].Trim() : "";
		int frames = 1;
		KeyCode key = KeyCode.None;
		// Only objects active in the hierarchy count, and the earliest made wins, so a duplicate
		// name such as Retry resolves to the copy whose panel is active.
		GameObject target = GameObject.all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		Motorcycle_Controller bike = LevelManager.getPtr() == null ? null : LevelManager.getPtr().getMotorCycle();
		switch (words[0])
		{
			case "press":
				if (target == null) return name + " is not on screen";
				Collider collider = target.GetComponent<Collider>();
				// An object with no collider can still be pressed; only a disabled collider
				// refuses the press.
				if (collider != null && !collider.enabled) return name + " can't be pressed";
				// Press and release in one go, as NGUI sends them; each script on the target gets
				// both calls, private handlers included.
				target.SendMessage("OnPress", true);
				target.SendMessage("OnPress", false);
				break;
			case "key":
				if (name != "escape") return "unknown key: " + name;
				// The key is down only during the first of the frames run below.
				key = KeyCode.Escape;
				break;
			case "wait":
				if (!float.TryParse(name, out float seconds)) return "wait takes seconds: " + name;
				// Rounded to whole frames: wait 2.1 gives 2.1 × 30 = 63 frames. Zero, negative or
				// tiny values give no frame, and the screen comes back unchanged.
				frames = (int)Math.Round(seconds / _frame);
				break;
			case "enter":
				// The trigger's collider goes straight to the bike's OnTriggerEnter, as if the
				// bike had driven into it; no physics is involved.
				if (target == null || target.GetComponent<Collider>() == null) return "no trigger named " + name + " is on screen";
				if (bike == null) return "there is no bike";
				bike.gameObject.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
				break;
			case "crash":
				if (bike == null) return "there is no bike";
				bike.gameObject.SendMessage("OnCollisionEnter");
				break;
			default:
				return "unknown command: " + line;
		}
		// Every accepted command but a zero-frame wait runs at least one frame, so scripts it
		// added or woke get Start and Update before the screen is read; the frames stop once the
		// game has quit.
		for (int i = 0; i < frames && !Application.hasQuit; i++) Application.frame(_frame, i == 0 ? key : KeyCode.None);
		return screen();
	}

	/// <summary>The scene, the time scale, the listener's volume and each active object under its parent.</summary>
	public static string screen()
	{
		// Tests match on this header's prefix, so its wording and order matter.
		string text = "[" + Application.loadedLevelName + "] timeScale " + Time.timeScale + ", listener volume " + AudioListener.volume + "\n";
		foreach (GameObject g in GameObject.all.Where(g => g.transform.parent == null)) text += show(g, "");
		return text;
	}

	static string show(GameObject g, string indent)
	{
		// An inactive object hides its whole subtree, since the recursion below is skipped.
		if (!g.activeSelf) return "";
		string text = indent + g.name;
		if (g.GetComponent<UILabel>() != null) text += " \"" + g.GetComponent<UILabel>().text + "\"";
		if (g.GetComponent<UISprite>() != null) text += " depth " + g.GetComponent<UISprite>().depth;
		if (g.GetComponent<UIButton>() != null) text += " colour " + g.GetComponent<UIButton>().color;
		if (g.GetComponent<Collider>() != null && !g.GetComponent<Collider>().enabled) text += " (collider off)";
		if (g.GetComponent<AudioSource>() != null) text += ", music " + (g.GetComponent<AudioSource>().isPlaying ? "playing" : "stopped") + " at volume " + g.GetComponent<AudioSource>().volume;
		if (g.GetComponent<Renderer>() != null) text += ", texture " + g.GetComponent<Renderer>().material.mainTexture?.name;
		// A zero position is left out, so only placed objects print where they are.
		if (!g.transform.position.Equals(new Vector3())) text += " at " + g.transform.position;
		text += "\n";
		for (int i = 0; i < g.transform.childCount; i++) text += show(g.transform.GetChild(i).gameObject, indent + "  ");
		return text;
	}

	/// <summary>
	/// Setting the parent appends to that parent's child list, so children print in the order they
	/// were made.
	/// </summary>
	static GameObject make(string name, Transform parent = null)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	static GameObject button(string name, ButtonGUI.Buttons kind, GameManager.Scenes sceneToChange = eNone, Transform parent = null)
	{
		GameObject g = make(name, parent);
		ButtonGUI b = g.AddComponent<ButtonGUI>();
		b._iAm = kind;
		b._sceneToChange = sceneToChange;
		return g;
	}

	static GameObject hud(string name, ElementHUD.ElementHud kind, Transform parent = null)
	{
		GameObject g = make(name, parent);
		g.AddComponent<ElementHUD>()._iAm = kind;
		return g;
	}

	static Transform panel(string name, ElementHUD.ElementHud kind)
	{
		GameObject g = hud(name, kind);
		g.AddComponent<UIPanel>();
		return g.transform;
	}

	static void backKey(GameManager.Scenes scene) { make("AndroidBackButton").AddComponent<AndroidBackButton>().changeScena(scene); }

	static void loading()
	{
		// The flags are set before the GameManager's scripts wake: scripts added while a scene is
		// made get Awake and OnEnable only after make returns.
		GameObject manager = make("GameManager");
		manager.AddComponent<AudioSource>();
		GameManager gameManager = manager.AddComponent<GameManager>();
		gameManager._allLevels = _allLevels;
		gameManager._deleteSaveData = _deleteSaveData;
		// A root with a child, to show keeping over loads; the tests expect both on a race screen.
		GameObject kept = make("Kept");
		kept.AddComponent<Test>();
		make("KeptChild", kept.transform);
		button("Play", eGoToScene, eMainMenu);
	}

	static void mainMenu()
	{
		button("QuickGame", eQuickGame, eSelectWorld);
		button("Championship", eChampionship, eSelectWorld);
		button("Settings", ButtonGUI.Buttons.eSettings);
		backKey(eNone);
		make("Interstitial").AddComponent<showintersticial>().start = true;
	}

	static void selectWorld()
	{
		for (int world = 1; world <= 5; world++)
		{
			GameObject g = button("World__0" + world, eWorld, eSelectLevel);
			// The collider is what press checks; a disabled one is how a locked world refuses, and
			// the tests read it as (collider off).
			g.AddComponent<BoxCollider>();
			make("candado", g.transform);
		}
		button("GameMode", eGameMode).AddComponent<UILabel>();
		button("Back", eBack, eMainMenu);
		backKey(eMainMenu);
	}

	static void selectLevel()
	{
		// Each level button gets a complete child, which the screen lists only while it is active.
		for (int level = 1; level <= 4; level++) make("complete", button("Level__0" + level, eLevel).transform);
		for (int world = 1; world <= 5; world++) button("WorldLogo0" + world, eWorldLogo);
		button("Back", eBack, eSelectWorld);
		backKey(eSelectWorld);
	}

	static void settings()
	{
		foreach (GameObject g in new[] { button("Volume", eOptionVolume), button("Vibration", eOptionVibration) })
		{
			// The depths of SpriteOn and SpriteOff show a setting's state; the tests read 2 over 1
			// as on.
			make("SpriteOn", g.transform).AddComponent<UISprite>();
			make("SpriteOff", g.transform).AddComponent<UISprite>();
		}
		button("GamePad", eGamePadMode).AddComponent<UIButton>();
		button("Accelerometer", eAccelerometerControl).AddComponent<UIButton>();
		button("Back", eBack, eMainMenu);
		backKey(eMainMenu);
	}

	/// <summary>Every race has the same objects; the Skin takes the selected world's look.</summary>
	static void race()
	{
		Transform checkPoints = make("CheckPoints").transform;
		// Made last to first: the LevelManager orders them by the number in their names.
		for (int n = 3; n >= 1; n--)
		{
			// Positions 300, 200 and 100 on x; CheckPoint01 at (100, 0, 0) is where the tests find
			// the bike on arrival.
			GameObject checkPoint = make("CheckPoint0" + n, checkPoints);
			checkPoint.tag = "CheckPoint";
			checkPoint.AddComponent<BoxCollider>();
			checkPoint.transform.position = new Vector3(100 * n, 0, 0);
		}
		// Made before the Bike, so each pass over the scripts reaches the LevelManager first; the
		// bike's Start asks it for the respawn position.
		make("LevelManager").AddComponent<LevelManager>();
		make("Bike").AddComponent<Motorcycle_Controller>();
		GameObject background = make("Background");
		background.AddComponent<Renderer>();
		Skin skin = background.AddComponent<Skin>();
		// One texture and one position per world, indexed by world minus one: world 3 gives
		// texture world3 at (0, 30, 0).
		skin._list = Enumerable.Range(1, 5).Select(world => new Texture2D { name = "world" + world }).ToArray();
		skin._fixedPosition = Enumerable.Range(1, 5).Select(world => new Vector3(0, 10 * world, 0)).ToArray();
		// The pause and victory panels both hold Retry and MainMenu; command picks the one whose
		// panel is active.
		Transform hudPanel = panel("PanelHUD", ePanelHUD);
		hud("Time", eTime, hudPanel).AddComponent<UILabel>();
		hud("Score", ePuntuation, hudPanel).AddComponent<UILabel>();
		hud("Pause", ePause, hudPanel);
		hud("PanelButton", ePanelButton);
		Transform pausePanel = panel("PanelPause", ePanelPause);
		hud("Resume", eResume, pausePanel);
		hud("Retry", eRetry, pausePanel);
		hud("MainMenu", eToMainMenu, pausePanel);
		Transform victoryPanel = panel("PanelVictory", ePanelVictory);
		hud("NextLevel", eNextLevel, victoryPanel);
		hud("Retry", eRetry, victoryPanel);
		hud("MainMenu", eToMainMenu, victoryPanel);
		make("Interstitial", victoryPanel).AddComponent<showintersticial>();
		hud("Continue", eContinueFall, panel("PanelFall", ePanelFall));
		backKey(eGame);
	}
}
