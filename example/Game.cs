// The engine's part: builds the scenes in build order, feeds typed input, runs frames, shows what a player sees.
using System.Linq;
using UnityEngine;

public static class Game {
	public static Texture2D stick;

	/// <summary>
	/// Boots, then runs one Play per console line and prints its report, until input ends or a
	/// frame sets Application.quitting.
	/// </summary>
	public static void Main () {
		Boot();
		for (string line; !Application.quitting && (line = System.Console.ReadLine()) != null;) System.Console.WriteLine(Play(line));
	}

	/// <summary>
	/// Menu becomes scene 0 and Level becomes both scenes 1 and 2; the single Frame builds the menu
	/// and starts its behaviours before any input is read.
	/// </summary>
	public static void Boot () {
		Application.Run(Menu, Level, Level);
		Application.Frame();
	}

	public static string Play (string line) {
		int frames = 1;
		// This is read before touches are cleared, so a touch given in two Play calls in a row is
		// Moved in the second, while one after a call without a touch is Began.
		var phase = Input.touchCount > 0 ? TouchPhase.Moved : TouchPhase.Began;
		Input.axes.Clear();
		Input.held.Clear();
		Input.touches = new Touch[0];
		// Input lasts only for this call's frames: a held word such as Stop, an axis or a touch is
		// gone in the next call unless given again. "10 Stop Horizontal=1" runs ten frames with
		// Stop held and Horizontal at 1.
		foreach (var word in line.Split()) {
			var kv = word.Split('=');
			// Select is deferred, so float.Parse runs only when mouse, touch or an axis reads xy;
			// words like Stop or 30 are never parsed as floats.
			var xy = kv[^1].Split(',').Select(float.Parse);
			if (int.TryParse(word, out var n)) frames = n;
			else if (kv.Length == 1) Input.held.Add(word);
			else if (kv[0] == "click") Object.FindObjectsOfType<MenuButton>().FirstOrDefault()?.CoroutineStart(kv[1]);
			else if (kv[0] == "mouse") Input.mousePosition = new Vector3(xy.First(), xy.Last(), 0);
			else if (kv[0] == "touch") Input.touches = new[] { new Touch { position = new Vector2(xy.First(), xy.Last()), phase = phase } };
			else Input.axes[kv[0]] = xy.First();
		}
		for (int n = 0; n < frames && !Application.quitting; n++) Application.Frame();
		// The menu has no Player, so its report ends after the lights (each with name, intensity
		// and colour) and the cursor.
		var s = "level " + Application.loadedLevel + string.Concat(Object.FindObjectsOfType<Light>().Select(l => $" | {l.gameObject.name} {l.intensity:F2} {l.color}")) + " | cursor " + Cursor.visible;
		var player = GameObject.Find("Player");
		if (!player) return s;
		var health = player.GetComponent<Health>();
		var cam = Camera.main.transform;
		// dark sums the alpha of pixel (0,0) of every texture drawn in the last frame's OnGUI pass
		// except the stick; stick says whether the stick was drawn.
		return s + $" | ball {player.transform.position} velocity {player.GetComponent<Rigidbody>().velocity} health {health.health:F2} stopped {player.GetComponent<PlayerMove>().stopped}"
			+ $" respawn {health.respawnPoint?.gameObject.name ?? "none"} | camera {cam.position} {cam.localEulerAngles}"
			+ $" | dark {GUI.drawn.Where(d => d.texture != stick).Sum(d => d.texture.GetPixel(0, 0).a):F2} | stick {GUI.drawn.Any(d => d.texture == stick)}";
	}

	static GameObject Make (string name, float x = 0, float y = 0, string tag = "Untagged") {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Box (GameObject g, float width, float height, bool trigger) {
		var c = g.AddComponent<Collider>();
		c.size = new Vector3(width, height, 1);
		c.isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// Reads time, value pairs: Curve(0, 1, 0.5f, 0) gives keys (0, 1) and (0.5, 0).
	/// </summary>
	static AnimationCurve Curve (params float[] p) => new AnimationCurve(p.Chunk(2).Select(k => new Keyframe { time = k[0], value = k[1] }).ToArray());

	static void Menu () {
		var menu = Make("Menu").AddComponent<MenuButton>();
		menu.flashCurve = Curve(0, 1, 0.25f, 4, 0.5f, 0);
		menu.dimCurve = Curve(0, 1, 0.5f, 0);
		menu.intensityMult = 1;
		menu.startLight = Make("Start").AddComponent<Light>();
		menu.restartLight = Make("Restart").AddComponent<Light>();
		menu.quitLight = Make("Quit").AddComponent<Light>();
	}

	static void Level () {
		// The 2 by 2 trigger reaches farther than the 1 by 1 solid box, so a 1-wide trigger such
		// as Finish at x 12 is met from x 10.5.
		var player = Box(Box(Make("Player", 0, 0, "Player"), 1, 1, false), 2, 2, true);
		player.AddComponent<Light>();
		player.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		var move = player.AddComponent<PlayerMove>();
		(move.speedLight, move.lerpLight, move.speed, move.airSpeed, move.canStop) = (Curve(0, 1, 10, 3), 0.2f, 5, 2, true);
		var health = player.AddComponent<Health>();
		(health.health, health.regenRate, health.stoppedRate, health.OOBRate, health.OOBHeight) = (1, 0.1f, 0.5f, 0.5f, -3);
		health.fallbackRespawnPoint = Make("Spawn").transform;
		player.AddComponent<InputKey>();
		var touch = player.AddComponent<InputTouch>();
		(touch.tex, touch.radius) = (stick = new Texture2D(32, 32, TextureFormat.ARGB32, false, false), 100);
		Box(Make("Ground", 10, -1.5f), 40, 1, false);
		Box(Make("Damage", 4), 1, 2, true).AddComponent<Damage>().damage = 0.5f;
		for (int n = 1; n <= 2; n++) {
			var checkpoint = Box(Make("Checkpoint" + n, 5 + 2 * n, 0, "Respawn"), 1, 2, true);
			checkpoint.AddComponent<Light>();
			var c = checkpoint.AddComponent<Checkpoint>();
			(c.activateCurve, c.intensities.y) = (Curve(0, 1, 0.2f, 3, 0.4f, 2), 1);
		}
		Make("Lamp").AddComponent<Light>().gameObject.AddComponent<ColorMatch>();
		Box(Make("Finish", 12, 0, "Finish"), 1, 2, true).AddComponent<Finish>();
		var cam = Make("Camera", 0, 0, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<Rigidbody>();
		var follow = cam.AddComponent<CamFollow>();
		(follow.offset, follow.damping, follow.follow) = (new Vector3(0, 2, -10), 0.2f, player);
		cam.AddComponent<CameraTilt>().tilt = 10;
		cam.AddComponent<Pause>();
		cam.AddComponent<DarkOverlay>().dimCurve = Curve(0, 1, 1, 0);
	}
}
