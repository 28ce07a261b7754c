// The start: does the Unity player's part and no more. It registers the build's scenes, loads
// scene 0, turns typed lines into input and frames, and quits the game at the end of its input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	public static void Main(string[] args) {
		Boot(args);
		string line;
		while ((line = Console.ReadLine()) != null && Command(line)) { }
		Engine.Quit();
	}

	// Options: --android, --screen WxH, --prefs FILE.
	public static void Boot(params string[] args) {
		// Invariant culture makes double.Parse of "wait 0.02", int.Parse of the prefs file and
		// Vector3 printing use '.' on any machine locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The host OS picks the default platform; "--android" later overrides it, so branches that
		// check for Android run only with that flag.
		Application.platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		Screen.width = 800;
		Screen.height = 480;
		string prefs = "playerprefs.txt";
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--android") Application.platform = RuntimePlatform.Android;
			else if (args[i] == "--screen") {
				// "--screen 1280x720" gives width 1280 and height 720; args[++i] consumes the next
				// argument, so the flag with no value throws IndexOutOfRangeException, and a size
				// without 'x' or digits throws from the indexing or int.Parse.
				string[] size = args[++i].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			} else if (args[i] == "--prefs") prefs = args[++i];
		}
		// Prefs are loaded before any scene is built, so the scripts' Start methods already see
		// the saved values; a missing file leaves them empty.
		PlayerPrefs.Load(prefs);
		// Index 2 is never registered, so loading it only logs the "couldn't be loaded" line and
		// keeps the current scene.
		Engine.scenes[0] = MainMenu;
		Engine.scenes[1] = LevelSelection;
		for (int i = 3; i <= 6; i++) Engine.scenes[i] = Level;
		// LoadLevel only records the request; the Frame below builds scene 0 and then runs its
		// Start and first Update in that same frame.
		Application.LoadLevel(0);
		Engine.Frame();
	}

	// One typed line; false once the game should quit.
	public static bool Command(string line) {
		// Splitting into at most two parts keeps spaces in the argument, e.g. "click Main Camera"
		// gives "click" and "Main Camera"; an empty line gives one empty word, while a command
		// word without its argument makes word[1] throw.
		string[] word = line.Trim().Split(' ', 2);
		switch (word[0]) {
		case "click":
			// An inactive or missing target prints a line and runs no frame, so nothing else
			// happens.
			GameObject target = OnScreen(word[1]);
			if (target == null) break;
			// The mouse is put at the object's world position for one frame; Frame clears
			// mouseDown at its end, and the raycast hits it only if no nearer collider's box also
			// holds that point.
			Input.mousePosition = target.transform.position;
			Input.mouseDown = true;
			Engine.Frame();
			break;
		case "key":
			// Parsing ignores case, so "key escape" gives KeyCode.Escape; any other name throws
			// ArgumentException.
			Input.keyDown = (KeyCode)Enum.Parse(typeof(KeyCode), word[1], true);
			Engine.Frame();
			break;
		case "wait":
			// Seconds become whole frames of Engine.frameLength: "wait 0.5" gives 25 frames and
			// "wait 100.1" gives 5005.
			for (int n = (int)Math.Round(double.Parse(word[1]) / Engine.frameLength); n > 0; n--) Engine.Frame();
			break;
		// What the enemy and weapon scripts, which are not part of src/, do.
		case "hit": Send("Score", "ScoreCalculate"); break;
		case "headshot": Send("Score", "ScoreCalculateHeadShot"); break;
		// No frame runs here, so scripts read the new count no earlier than the next frame.
		case "kill": PlayerPrefs.SetInt("TotalKills", PlayerPrefs.GetInt("TotalKills") + 1); break;
		case "hurt": Send("Health", "HealthReduce"); break;
		case "show": Show(); break;
		case "quit": return false;
		case "": break;
		// Unknown commands are reported but still return true, so input goes on.
		default: Console.WriteLine("unknown command: " + line); break;
		}
		return true;
	}

	// The active object of that name, or null once it says that there is none.
	static GameObject OnScreen(string name) {
		// Find skips objects that are inactive themselves or under an inactive parent, so a button
		// inside a hidden dialog counts as not on screen.
		GameObject target = GameObject.Find(name);
		if (target == null) Console.WriteLine(name + " is not on screen");
		return target;
	}
	static void Send(string name, string message) {
		GameObject target = OnScreen(name);
		// Every behaviour on the object gets the call, and one without the method is skipped
		// silently.
		if (target != null) target.SendMessage(message);
	}

	static void Show() {
		Console.WriteLine("scene " + Application.loadedLevel);
		foreach (GameObject o in Engine.objects) {
			// Only objects active in the hierarchy are listed, in the order they were created.
			if (!o.activeInHierarchy) continue;
			Transform t = o.transform;
			TextMesh text = o.GetComponent<TextMesh>();
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			Console.WriteLine(o.name + " at " + t.position + " scale " + t.localScale + " rotation " + t.eulerAngles
				+ (text == null ? "" : " text \"" + text.text + "\"") + (sprite == null || sprite.sprite == null ? "" : " sprite " + sprite.sprite.name));
		}
	}

	// An object of the scene at x, y, as the scene file would lay it.
	static GameObject Make(string name, float x, float y, bool active = true, GameObject parent = null) {
		GameObject o = new GameObject(name);
		o.transform.localPosition = new Vector3(x, y, 0);
		// The parent is set after localPosition, which stays relative: position adds up the
		// parents' positions.
		o.transform.parent = parent == null ? null : parent.transform;
		o.SetActive(active);
		return o;
	}
	static GameObject Button(string name, float x, float y, bool active = true, GameObject parent = null) {
		GameObject o = Make(name, x, y, active, parent);
		// With the default scale of 1, the collider's click box spans 0.5 either side of the
		// position.
		o.AddComponent<Collider>();
		return o;
	}
	static TextMesh Text(string name, float x, float y, bool active = true) {
		return Make(name, x, y, active).AddComponent<TextMesh>();
	}
	static GameObject MakeCamera(string name, string tag) {
		GameObject o = Make(name, 0, 0);
		o.transform.localPosition = new Vector3(0, 0, -10);
		// Camera.main finds its camera by this tag.
		o.tag = tag;
		o.AddComponent<Camera>();
		return o;
	}

	static void MainMenu() {
		GameObject cam = MakeCamera("Main Camera", "MainCamera");
		cam.AddComponent<AudioSource>();
		// The script's fields are filled straight after AddComponent, before the next frame calls
		// its Start, so Start sees them set.
		MainMenuScene menu = cam.AddComponent<MainMenuScene>();
		menu.Click = new AudioClip { name = "Click" };
		menu.backGroundImage = Make("Background", 30, 0);
		menu.backGroundImage.AddComponent<MultiResGameObject>();
		menu.backGroundImage.AddComponent<Rotation>();
		menu.PlayButton = Button("Play", 0, -60);
		menu.PlayButton.AddComponent<Scaler>();
		menu.FeedBack = Button("Feedback", -200, -180);
		menu.MoreApps = Button("MoreApps", 200, -180);
	}

	static void LevelSelection() {
		MakeCamera("Main Camera", "MainCamera");
		GameObject o = Make("LevelSelection", 0, 0);
		o.AddComponent<AudioSource>();
		LevelSelectionSceneScript s = o.AddComponent<LevelSelectionSceneScript>();
		s.sound_touch = new AudioClip { name = "sound_touch" };
		s.LevelPictures = new GameObject[4];
		s.Locks = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			// The four pictures sit at x -300, -100, 100 and 300; each lock shares its picture's
			// spot but starts inactive, so clicks and Find pass over it.
			s.LevelPictures[i] = Button("Level" + (i + 1), -300 + 200 * i, 40);
			s.Locks[i] = Make("Lock" + (i + 1), -300 + 200 * i, 40, false);
		}
		s.Backbutton = Button("Back", -300, -180);
		s.ok = Button("Ok", 300, -180);
		s.loading = Make("Loading", 0, -100, false);
		s.levelLockedDialogue = Make("LevelLocked", 0, 100, false);
		s.Kills = Text("Kills", 0, 180);
	}

	// Scenes 3 to 6 are levels 1 to 4.
	static void Level() {
		GameObject cam = MakeCamera("UiCamera", "UiCamera");
		cam.AddComponent<AudioSource>();
		GamePlayScript g = cam.AddComponent<GamePlayScript>();
		g.uiCamera = cam.GetComponent<Camera>();
		// Scenes 3 to 6 give enum values 0 to 3.
		g.level = (GamePlayScript.Levels)(Application.loadedLevel - 3);
		g.Click = new AudioClip { name = "Click" };
		g.Gameover = new Sprite { name = "Gameover" };
		g.Timesup = new Sprite { name = "Timesup" };
		Text("TimerDisplay", -300, 210);
		g.pausebutton = Button("Pause", 360, 210);
		g.PauseDialogue = Make("PauseDialogue", 0, 0, false);
		// These buttons are active themselves but hidden while their parent PauseDialogue is
		// inactive, and their x is relative to it.
		g.Restartpause = Button("PauseRestart", -150, 0, true, g.PauseDialogue);
		g.mainMenupause = Button("PauseMainMenu", 0, 0, true, g.PauseDialogue);
		g.resumepause = Button("Resume", 150, 0, true, g.PauseDialogue);
		g.gameOverdailogues = Make("GameOverDialogue", 0, 60, false);
		g.gameOverdailogues.AddComponent<SpriteRenderer>();
		g.restartGameplay = Button("Restart", -150, -120, false);
		g.mainMenuGameplay = Button("MainMenu", 0, -120, false);
		g.nextgameplay = Button("Next", 150, -120, false);
		g.ScoreShow = Text("ScoreShow", 100, 20, false);
		g.TimeShow = Text("TimeShow", -100, 20, false);
		TextMesh score = Text("Score", 300, 150);
		ScoreCalculator calculator = score.gameObject.AddComponent<ScoreCalculator>();
		calculator.TM = score;
		calculator.HeadShotScore = Make("HeadShot", 300, 0, false);
		GameObject health = Make("Health", -300, 150);
		PlayerHealthScript bars = health.AddComponent<PlayerHealthScript>();
		bars.playerhealth = new Transform[11];
		// Eleven bars, Bar0 to Bar10, at local x 0 to 100 under Health, so at world x -300 to
		// -200.
		for (int i = 0; i <= 10; i++) bars.playerhealth[i] = Make("Bar" + i, 10 * i, 0, true, health).transform;
		TextMesh message = Text("Message", 0, 120);
		message.gameObject.AddComponent<MessageText>().TM = message;
		Make("Intro", 0, -200).AddComponent<activeself>();
	}
}
