// The engine's part of a run: builds the Menu or Game scene in code, as the Unity scene would hold it,
// then plays the commands on standard input as frames, taps and keys.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	// Objects as the scene holds them: name, parent, position, and 'b' a button texture, 'f' a
	// full-screen texture, 't' a text or 'o' nothing more. Positions are the on-screen ones.
	static readonly (string, string, float, float, char)[] Menu = {
		("camera", null, 0, 1, 'o'), ("daily", null, .5f, .5f, 'o'), ("test", null, 0, 0, 'o'),
		("t1", null, 0, 1.5f, 'o'), ("t2", null, 0, 2, 'o'), ("t3", null, 0, 3, 'o'),
		("configs", null, 0, 0, 'o'), ("plus", null, 0, 0, 'o'), ("menu", null, 0, 0, 'o'),
		("bg", "menu", .5f, .5f, 'f'), ("dummy", "menu", .5f, .5f, 'f'), ("Title", "menu", .45f, .75f, 'b'),
		("topbar", "menu", .5f, .94f, 'o'), ("totalcoins", "menu", .3f, .93f, 't'), ("skilltext", "menu", .6f, .93f, 't'),
		("settingsbutton", "menu", .92f, .93f, 'b'), ("fb", "menu", .185f, .6f, 'b'), ("noads", "menu", .07f, .6f, 'b'),
		("gplus", "menu", 0, 0, 'o'), ("signin", "gplus", .07f, .45f, 'b'), ("signout", "gplus", .07f, .45f, 'b'),
		("leaderboard", "menu", .35f, .13f, 'b'), ("achievements", "menu", .65f, .13f, 'b'), ("store", "menu", .75f, .92f, 'b'),
		("moregames", "menu", .2f, .27f, 'b'), ("play", "menu", .5f, .404f, 'b'), ("moreg", "menu", .8f, .27f, 'o'),
		("sbg", "menu", .5f, 0, 'o'), ("settings_home", "menu", .3f, .1f, 'b'), ("settings_moregames", "menu", .7f, .1f, 'b'),
		("soundbutton", "menu", .5f, .27f, 'b'), ("sounddummy", "menu", .478f, .27f, 'b'),
		("Quitpopup", "menu", 0, 0, 'o'), ("yes", "Quitpopup", .35f, .5f, 'b'), ("no", "Quitpopup", .65f, .5f, 'b'),
	};
	/// <summary>
	/// Only pause's children carry textures, so they are the Game scene's only tap targets.
	/// </summary>
	static readonly (string, string, float, float, char)[] Game = {
		("pause", null, 0, 0, 'o'), ("resume", "pause", .5f, .6f, 'b'), ("home", "pause", .35f, .4f, 'b'), ("retry", "pause", .65f, .4f, 'b'),
		("trigger", null, 0, 0, 'o'), ("train1", null, 0, 0, 'o'), ("train2", null, 0, 0, 'o'),
	};

	public static void Main(string[] args)
	{
		// With no argument the Menu scene loads, and any name but Game also gives Menu, since Load
		// tests only for Game.
		Load(args.Length > 0 ? args[0] : "Menu");
		// Reading stops at end of input, and each line runs its frames in full before the next is
		// read.
		for (string line; (line = Console.ReadLine()) != null;) Command(line);
	}

	/// <summary>
	/// Gives the first match in creation order, so a duplicate name resolves to the earliest
	/// object, and an unknown name gives null.
	/// </summary>
	public static GameObject Find(string name) => GameObject.all.FirstOrDefault(o => o.name == name);

	// Unloads what is there, builds the scene, sets the behaviours' fields and runs its first frame.
	public static void Load(string scene)
	{
		// Only behaviours that have woken get OnDisable, so objects that never ran a frame, such
		// as those left inactive, are skipped; Call does nothing when the method is missing.
		foreach (var b in Behaviours().Where(b => b.awake)) b.Call("OnDisable");
		// Clears objects and pending coroutines only: Time.now, the frame count and the scripts'
		// static fields carry over into the new scene.
		Engine.Clear();
		foreach (var (name, parent, x, y, kind) in scene == "Game" ? Game : Menu)
		{
			var o = new GameObject(name);
			// The parent must come earlier in the table, or Find gives null and this line throws.
			if (parent != null) o.transform.parent = Find(parent).transform;
			o.transform.position = new Vector3(x, y, 0);
			// A 60 by 40 inset centred on the point: at 1280 by 720, play at (.5, .404) gives the
			// rect (610, 270.9, 60, 40) until a script changes it.
			if (kind == 'b') o.AddComponent<GUITexture>().pixelInset = new Rect(-30, -20, 60, 40);
			// An 800 by 480 inset, likewise centred on the point.
			if (kind == 'f') o.AddComponent<GUITexture>().pixelInset = new Rect(-400, -240, 800, 480);
			if (kind == 't') o.AddComponent<GUIText>();
		}
		if (scene == "Game")
		{
			var pause = Find("pause").AddComponent<Pausepage>();
			pause.ScreenWidth = 800;
			pause.ScreenHeight = 480;
			Find("trigger").AddComponent<TrainChangeMain>();
			// train2 starts inactive, so Frame does not wake its behaviours until something shows
			// it.
			Find("train2").SetActive(false);
		}
		else
		{
			var camera = Find("camera");
			// The table has no z, so the camera's depth is set here, after the object was created.
			camera.transform.position = new Vector3(0, 1, -10);
			camera.AddComponent<MenuCamera>();
			var intro = camera.AddComponent<AudioSource>();
			intro.clip = new AudioClip { name = "intro", length = 3 };
			// Starts disabled, and look prints it as off until a script enables it.
			intro.enabled = false;
			// t3 needs a depth and a rotation, and the table holds neither.
			Find("t3").transform.position = new Vector3(0, 3, -5);
			Find("t3").transform.rotation = new Quaternion(0, .3827f, 0, .9239f);
			Find("test").AddComponent<AudioSource>();
			var configs = Find("configs").AddComponent<gameConfigs>();
			configs.gameName = "Train Sim & Subway";
			configs.description = "Drive the trains";
			Find("plus").AddComponent<PlusButtonsAPIExample>();
			var menu = Find("menu").AddComponent<Newmenu>();
			Find("menu").AddComponent<AudioSource>();
			menu.buttonsound = new AudioClip { name = "button", length = .1f };
			menu.ScreenWidth = 800;
			menu.ScreenHeight = 480;
		}
		// Each field that names an object gets that object, or its component of the field's type.
		foreach (var b in Behaviours())
			foreach (var f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(b) == null && Find(f.Name) is GameObject o)
					f.SetValue(b, f.FieldType == typeof(GameObject) ? o : o.GetComponent(f.FieldType));
		// Runs after the fields are set, so Awake and Start in this first frame already see them.
		Engine.Frame();
	}

	/// <summary>
	/// Copied to an array, so callers can go on while components are added or removed.
	/// </summary>
	static MonoBehaviour[] Behaviours() => GameObject.all.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();

	public static void Command(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Only two-word commands have a target; for wait the second word is a number, and Find
		// then gives null.
		var target = words.Length == 2 ? Find(words[1]) : null;
		// Seconds become whole frames of 1/64 s: wait 0.2 gives Round(12.8) = 13 frames, wait 2
		// gives 128, and zero or a negative number gives none.
		if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
			for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Frame();
		else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
		{
			// The key is held for exactly one frame, so GetKeyDown answers true only in that
			// frame.
			Input.key = key;
			Engine.Frame();
			Input.key = KeyCode.None;
		}
		else if (target == null)
			Console.WriteLine("Unknown command or name: " + line);
		else if (words[0] == "tap" && target.GetComponent<GUITexture>() is GUITexture texture)
		{
			// Taps the centre of the object's screen rect: play's (610, 270.9, 60, 40) is tapped
			// at (640, 290.9).
			var r = texture.GetScreenRect();
			Input.mousePosition = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
			// Held for one frame only, like a key.
			Input.mouseDown = true;
			Engine.Frame();
			Input.mouseDown = false;
		}
		else if (words[0] is "show" or "hide")
			target.SetActive(words[0] == "show");
		else if (words[0] == "enter")
			foreach (var b in target.components.OfType<MonoBehaviour>()) b.Call("OnTriggerEnter", new Collider());
		else if (words[0] == "look")
		{
			// look reads the object without running a frame; a texture, text or audio part the
			// object lacks is left out of the line.
			var tex = target.GetComponent<GUITexture>();
			var text = target.GetComponent<GUIText>();
			var audio = target.GetComponent<AudioSource>();
			Console.WriteLine(target.name + " active " + target.activeInHierarchy + " position " + target.transform.position + " rotation " + target.transform.rotation
				+ (tex ? " rect " + tex.GetScreenRect() + FormattableString.Invariant($" alpha {tex.color.a:0.##}") : "") + (text ? " text " + text.text : "") + (audio ? " audio " + (audio.enabled ? "on" : "off") : ""));
		}
		else
			Console.WriteLine("Unknown command or name: " + line);
	}
}
