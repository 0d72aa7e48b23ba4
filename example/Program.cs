// The host's part that Unity plays: it builds the three levels with the engine's stand-in, as the scenes would,
// and drives them by typed commands, one a line (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Starts the menu, then hands each console line to Do until input runs out or Application.Quit
	/// sets Engine.quit; quit is tested before reading, so no line after an exit is consumed.
	/// </summary>
	public static void Main () {
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Do(line);
		}
	}

	public static void Start () {
		// The names must stand in the same order as the level builders, since
		// Application.LoadLevel by name turns a name into an index into levels.
		Engine.levelNames = new[] { "menu", "game", "gameover" };
		Engine.levels = new Action[] { Menu, Game, GameOver };
		// Load runs the menu builder and then one frame, so the menu's behaviours get Awake and
		// Start before the first command.
		Engine.Load(0);
	}

	public static void Do (string line) {
		// Only the first two words count; an empty or blank line gives one empty word, which the
		// empty case ignores.
		string[] words = line.Trim().Split(' ');
		string arg = words.Length > 1 ? words[1] : "";
		float value;
		// An argument that does not parse leaves value at 0, so 'wait' alone steps no frames and
		// 'steer' alone centres the axis.
		float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		switch (words[0]) {
		case "": break;
		// Run steps seconds / 0.02 frames, rounded: 'wait 1.1' is 55 frames.
		case "wait": Engine.Run(value); break;
		case "click": Click(arg); break;
		// Any word but 'down' releases the button; a press or release shows only in the next
		// frame, which compares it with the previous frame's state.
		case "mouse": Input.mouse = arg == "down"; break;
		case "steer": Input.axes["Horizontal"] = value; break;
		case "hit": Hit(); break;
		case "look": Engine.Draw(); break;
		default: Console.WriteLine("unknown command: " + line); break;
		}
	}

	static void Click (string name) {
		// Only an active object can be clicked; with duplicate names the earliest created wins.
		GameObject target = Engine.objects.Find(o => o.name == name && o.activeSelf);
		if (target == null) {
			Console.WriteLine("nothing to click: " + name);
			return;
		}
		target.SendMessage("OnMouseDown");
		// One frame follows the click, so a level change or destroy it queued takes effect before
		// the next command.
		Engine.Step();
	}

	// The engine's contact: the player touches the newest mask or impression collider.
	static void Hit () {
		GameObject player = Engine.objects.Find(o => o.name == "Player");
		// Clones are appended to Engine.objects as they are made, so FindLast picks the most
		// recent mask or impression collider still alive.
		GameObject target = Engine.objects.FindLast(o => o.name == "MaskCollider(Clone)" || o.name == "ImpressionCollider(Clone)");
		if (player == null || target == null) {
			Console.WriteLine("nothing to hit");
			return;
		}
		// Both sides are told: the player as a collision, the collider as a trigger with the
		// player's Collider; then a frame runs so the resulting destroys and level loads apply.
		player.SendMessage("OnCollisionEnter", new Collision { gameObject = target });
		target.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
		Engine.Step();
	}

	static void Menu () {
		Console.WriteLine("level menu");
		MenuManager menu = Add<MenuManager>(new GameObject("MenuManager"));
		menu.splashScreen = Make("Splash", typeof(Renderer));
		menu.creditsScreen = Make("Credits", typeof(Renderer));
		menu.creditsButton = Make("CreditsButton", typeof(Renderer), typeof(ButtonScript));
		menu.creditsBackButton = Make("CreditsBackButton", typeof(Renderer), typeof(ButtonScript));
		menu.playButton = Make("PlayButton", typeof(Renderer), typeof(ButtonScript));
		menu.exitButton = Make("ExitButton", typeof(Renderer), typeof(ButtonScript));
	}

	static void Game () {
		Console.WriteLine("level game");
		GameObject world = new GameObject("World");
		Add<RotateMovement>(world, "speed", 10f);
		WorldManager worldManager = Add<WorldManager>(world);
		// Sixteen lights, each on its own object, all handed to LightManager with the world
		// manager.
		Light[] lights = new Light[16];
		for (int i = 0; i < lights.Length; i++) {
			lights[i] = Add<Light>(new GameObject("Light" + i));
		}
		Add<LightManager>(new GameObject("LightManager"), "worldManager", worldManager, "lights", lights);

		MaskManager maskManager = Add<MaskManager>(new GameObject("MaskManager"));
		ImpressionManager impressionManager = Add<ImpressionManager>(new GameObject("ImpressionManager"));
		GameManager gameManager = Add<GameManager>(new GameObject("GameManager"), "gameFieldWidth", 3f, "maskManager", maskManager, "impressionManager", impressionManager);

		GameObject player = Make("Player", typeof(Renderer), typeof(Rigidbody), typeof(Collider));
		player.transform.position = new Vector3(10, 0, 0);
		PlayerScript playerScript = Add<PlayerScript>(player, "maskManager", maskManager, "impressionManager", impressionManager, "isMoving", true, "speedCoefficient", 10f, "maxSpeed", -1f);

		string[] masks = "Anger Disgust Enlightenment Togetherness Happiness Love Action Peace Sad Fear".Split(' ');
		maskManager.materialList = new List<Material>();
		for (int i = 0; i < masks.Length; i++) {
			maskManager.materialList.Add(new Material { name = "Mask" + (i + 1) + "_" + masks[i] });
		}
		Set(maskManager, "playerScript", playerScript,
			"maskSpawner", Spawner(world, Prefab("Mask", typeof(MaskScript), typeof(Renderer), typeof(Collider))),
			"maskColliderSpawner", Spawner(world, Prefab("MaskCollider", typeof(Collider), typeof(MaskColliderScript))));

		impressionManager.materialList = new List<Material>();
		// Impression1 to Impression57, each with a texture of the same name, which the end screen
		// draws.
		for (int i = 1; i < 58; i++) {
			impressionManager.materialList.Add(new Material { name = "Impression" + i, mainTexture = new Texture { name = "Impression" + i } });
		}
		Set(impressionManager, "playerScript", playerScript,
			"impressionSpawner", Spawner(world, Prefab("Impression", typeof(ImpressionScript), typeof(Renderer))),
			"impressionColliderSpawner", Spawner(world, Prefab("ImpressionCollider", typeof(Collider))));

		GameObject tree = Prefab("Tree", typeof(Renderer), typeof(DestroyScript));
		foreach (bool isLeftSide in new[] { true, false }) {
			SpawnerScript spawner = Spawner(world, tree);
			Set(spawner, "minDelayBetweenSpawning", 1f, "maxDelayBetweenSpawning", 3f);
			Add<TreeSpawnerScript>(spawner.gameObject, "gameManager", gameManager, "isLeftSide", isLeftSide);
		}

		GameObject music = new GameObject("Music");
		Add<SoundManager>(music).audioSource = Add<AudioSource>(music);

		EnvironmentScript environment = Add<EnvironmentScript>(new GameObject("Environment"));
		environment.sun = Make("Sun", typeof(Renderer));
		environment.sun.transform.position = new Vector3(0, 20, 0);
		environment.moon = Make("Moon", typeof(Renderer));
		environment.moon.transform.position = new Vector3(0, -20, 0);
		environment.speed = 10;
	}

	static void GameOver () {
		Console.WriteLine("level gameover");
		Add<GameOverScreen>(new GameObject("GameOverScreen"));
	}

	// An object with these components; a Renderer gets a blank material named after it.
	static GameObject Make (string name, params Type[] types) {
		GameObject go = new GameObject(name);
		foreach (Type type in types) {
			go.AddComponent(type);
		}
		if (go.renderer != null) {
			// Checked only after all components are added, so a Renderer anywhere in types is
			// found.
			go.renderer.material = new Material { name = name };
		}
		return go;
	}

	// A prefab is kept out of the scene: it never runs.
	static GameObject Prefab (string name, params Type[] types) {
		GameObject go = Make(name, types);
		// The GameObject constructor registered it; taking it out hides it from Behaviours, Draw,
		// Click and Hit, while Instantiate can still copy its components.
		Engine.objects.Remove(go);
		return go;
	}

	static SpawnerScript Spawner (GameObject world, GameObject prefab) {
		return Add<SpawnerScript>(new GameObject(prefab.name + "Spawner"), "radius", 10f, "worldParentObject", world, "prefabsToSpawn", new List<GameObject> { prefab });
	}

	static T Add<T> (GameObject go, params object[] fields) where T : Component {
		T c = go.AddComponent<T>();
		// Fields are set before the next Step calls Awake and Start, so those methods see them.
		Set(c, fields);
		return c;
	}

	// Sets serialized fields by name, private ones too, as a scene does.
	static void Set (Component c, params object[] fields) {
		for (int i = 0; i < fields.Length; i += 2) {
			// Names and values alternate; an odd count runs off the array, and an unknown name
			// makes GetField return null, so SetValue throws.
			c.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
		}
	}
}
