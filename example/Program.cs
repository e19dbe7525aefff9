// The start: an example host that does Unity's part on the engine stand-in in stubs/. It builds each scene's
// objects, runs frames and hands the player's clicks, keys and collisions to the scripts; one command a line.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Start builds MainMenu and runs its frames before the first command is read, so the menu's state
// is printed before any input.
Host.Start();
// Reads one command a line until input ends or a command leaves the game quit; the loop body is
// empty because Run does all the work.
for (string line; (line = Console.ReadLine()) != null && Host.Run(line);) { }

public static class Host
{
	/// <summary>
	/// 1/32 is exact in binary, so the summed time hits whole seconds exactly: wait 1 runs 32
	/// frames, not 33, and wait 6 runs 192.
	/// </summary>
	const float FrameTime = 1 / 32f;

	public static void Start()
	{
		// Order matters: Application.loadedLevel and LoadLevel(int) use these positions, and Build
		// treats every scene after index 2 (Level1 onward, Challenge Mode included) as gameplay.
		Engine.scenes = new[] { "MainMenu", "Bus Selection", "LevelSlection", "Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Challenge Mode" };
		// Engine calls Build at the end of a frame where a load was requested, after it has
		// cleared the old objects.
		Engine.build = Build;
		Engine.quit = false;
		// LoadLevel only marks the scene pending; the frames Run drives then build it and run its
		// Awake and Start.
		Run("load MainMenu");
	}

	// Runs one command and its frames, then prints the state; false once the game has quit.
	public static bool Run(string line)
	{
		// Split(' ', 2) keeps everything after the first space as one argument, so a name with
		// spaces, as in load Challenge Mode, stays whole.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		// Every command runs at least one frame; only wait changes that, and a wait argument that
		// fails to parse leaves seconds at 0, which still runs one frame.
		float seconds = FrameTime;
		// escape only sets the key for the first frame below; the loop clears it afterwards, so
		// GetKeyDown sees it once.
		KeyCode key = KeyCode.None;
		switch (words[0])
		{
			case "load": Application.LoadLevel(arg); break;
			case "click": Click(arg); break;
			case "escape": key = KeyCode.Escape; break;
			case "enter": Enter(arg); break;
			case "wait": float.TryParse(arg, out seconds); break;
			default: Console.WriteLine("commands: load NAME, click METHOD [ARG], escape, enter NAME, wait SECONDS"); break;
		}
		// Frames go on until the wait has elapsed and no active behaviour still waits for Start;
		// e.g. load MainMenu takes two frames, the first building the scene and the second running
		// its Awake, Start and Update.
		bool waking;
		float time = 0;
		do
		{
			waking = Engine.Frame(FrameTime, key);
			key = KeyCode.None;
			time += FrameTime;
		} while (time < seconds || waking);
		PrintState();
		// False once Application.Quit has set Engine.quit.
		return !Engine.quit;
	}

	// A button press: the public method of that name on the active objects' scripts.
	static void Click(string arg)
	{
		string[] words = arg.Split(' ', 2);
		// DeclaredOnly keeps to methods the script class itself declares, so inherited members
		// such as MonoBehaviour.Invoke or print are not taken for buttons.
		var buttons = (from c in Engine.ActiveComponents()
			let m = c.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
			where m != null select (c, m)).ToList();
		if (buttons.Count == 0) Console.WriteLine("no button here calls " + words[0]);
		// A method with parameters gets the rest of the command as one string (empty if none), one
		// without is called with null; every matching script is called, in object order.
		foreach (var (c, m) in buttons) m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { words.Length > 1 ? words[1] : "" });
	}

	// The active bus drives into the named object: both get OnTriggerEnter with the other's Collider.
	static void Enter(string name)
	{
		// The bus is the first active Player-tagged object; GameObject.Find also finds only active
		// objects, so a checkpoint not yet shown cannot be entered.
		GameObject bus = Engine.objects.Find(o => o.activeSelf && o.tag == "Player"), target = GameObject.Find(name);
		if (bus == null || target == null)
		{
			Console.WriteLine("no bus or no " + name + " here");
			return;
		}
		// Each side gets the other's Collider, null when the object has none, and the message
		// reaches every MonoBehaviour on the object.
		bus.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
		target.SendMessage("OnTriggerEnter", bus.GetComponent<Collider>());
	}

	static void PrintState()
	{
		var active = Engine.objects.Where(o => o.activeSelf).ToList();
		Console.WriteLine("scene: " + Application.loadedLevelName);
		Console.WriteLine("active: " + string.Join(", ", active.Select(o => o.name)));
		foreach (GameObject o in active)
		{
			foreach (Text t in o.components.OfType<Text>()) Console.WriteLine("text " + o.name + ": " + t.text);
			foreach (Image i in o.components.OfType<Image>()) Console.WriteLine("image " + o.name + ": " + (i.enabled ? i.sprite?.name : "off"));
		}
		// BgMusic is looked up by name among active objects; Build creates one in every scene.
		Console.WriteLine("music: " + (GameObject.Find("BgMusic").GetComponent<AudioSource>().isPlaying ? "on" : "off") + ", quality: " + QualitySettings.GetQualityLevel() + ", time scale: " + Time.timeScale);
		// PlayerPrefs.values is a sorted dictionary, so keys print in order.
		Console.WriteLine("prefs: " + string.Join(" ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
	}

	/// <summary>
	/// New objects join Engine.objects in creation order, the order in which Find, clicks and
	/// frames visit them.
	/// </summary>
	static GameObject Make(string name, bool active = true, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.SetActive(active);
		return o;
	}

	// Sets each named GameObject or Text field of a script to a new object of that name.
	static void Wire(object script, bool active, params string[] fields)
	{
		foreach (string name in fields)
		{
			// GetField without flags finds only public fields, so every wired name must be a
			// public field of the script.
			FieldInfo field = script.GetType().GetField(name);
			GameObject o = Make(name, active);
			// A Text field gets the Text component of the new object, any other field the
			// GameObject itself.
			field.SetValue(script, field.FieldType == typeof(Text) ? o.AddComponent<Text>() : o);
		}
	}

	// The scenes as the editor would have laid them out: objects, components and wired fields.
	static void Build(string scene)
	{
		// Every scene starts with music playing and an ad script, made before the scene's own
		// objects.
		Make("BgMusic").AddComponent<AudioSource>().Play();
		Make("Ads").AddComponent<GoogleMobileAdsDemoScript>();
		if (scene == "MainMenu")
		{
			BsicFlowScriptHandler menu = Make("Menu").AddComponent<BsicFlowScriptHandler>();
			foreach (string name in new[] { "Steer", "metric", "Quality", "SOund" }) Make(name).AddComponent<Image>();
			Make("SettingMenu");
			Wire(menu, true, "LockButton");
			// Wire's active flag sets each object's starting state: of the menu's wired objects
			// only LockButton starts shown.
			Wire(menu, false, "ExitDialogue", "RateusDialogue", "LockDialogue", "Instructionbox");
		}
		else if (scene == "Bus Selection")
		{
			BusSelectionHandler selection = Make("BusSelection").AddComponent<BusSelectionHandler>();
			selection.busPrices = new[] { 1000, 2000, 3000, 4000 };
			Wire(selection, true, "bus1", "leftButton", "rightButton", "selectbutton", "videoButton", "busPrice", "userCashText");
			Wire(selection, false, "bus2", "bus3", "bus4", "bus5", "buyButton", "buyDialogue", "NotEnoughCashDialog");
			selection.busPrice.text = "Owned";
			Make("Vehicle").AddComponent<Image>().sprite = Resources.Load<Sprite>("Vehicle1Status");
			Make("Loading").AddComponent<Image>().enabled = false;
		}
		else if (Array.IndexOf(Engine.scenes, scene) > 2)
		{
			bool challenge = scene == "Challenge Mode";
			GameplayScript gameplay = Make("Gameplay").AddComponent<GameplayScript>();
			// All five buses are created active and tagged Player; GameplayScript.Start then
			// leaves only the selected one active.
			gameplay.buses = Enumerable.Range(1, 5).Select(i => Make("bus" + i, true, "Player")).ToArray();
			foreach (GameObject bus in gameplay.buses)
			{
				bus.AddComponent<Collider>();
				bus.AddComponent<Rigidbody>();
				bus.AddComponent<CheckPointHandler>();
			}
			// Ten checkpoints in Challenge Mode, three in a level; only checkPoint1 starts active.
			gameplay.checkPoints = Enumerable.Range(1, challenge ? 10 : 3).Select(i => Make("checkPoint" + i, i == 1, "checkPoint")).ToArray();
			foreach (GameObject checkPoint in gameplay.checkPoints) checkPoint.AddComponent<Collider>();
			// AddComponent returns the Collider, whose gameObject is the new object, so the script
			// lands on the same object.
			Make("Obstacle").AddComponent<Collider>().gameObject.AddComponent<GameoverByHit>();
			Make("FinalPosition").AddComponent<Collider>().gameObject.AddComponent<FinalPositionScript>();
			Make("Camera").AddComponent<EVP.VehicleCameraController>();
			Make("buttonclick").AddComponent<AudioSource>();
			Wire(gameplay, true, "gameButtons");
			Wire(gameplay, false, "gameCompleteDialogue", "gameOverDialogue");
			// The dialogue's Text is both the script's field and what PrintState and the tests
			// read.
			gameplay.gameCompleteDialogue.AddComponent<GameCompletehanlder>().userCashText = gameplay.gameCompleteDialogue.AddComponent<Text>();
			gameplay.gameOverDialogue.AddComponent<GameOverScript>().cashText = gameplay.gameOverDialogue.AddComponent<Text>();
			if (challenge)
			{
				// A 120 s limit; GameplayScript counts time down only in Challenge Mode.
				gameplay.timeLimit = 120;
				ChalllengeModeScript challengeMode = Make("ChallengeMode").AddComponent<ChalllengeModeScript>();
				// The challenge script shares the gameplay dialogues rather than getting its own.
				challengeMode.gameCompleteDialogue = gameplay.gameCompleteDialogue;
				challengeMode.gameFailDialogue = gameplay.gameOverDialogue;
				Wire(challengeMode, true, "cashText");
				Wire(challengeMode, false, "coin");
			}
		}
	}
}
