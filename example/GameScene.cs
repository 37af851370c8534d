/*
 * Drives the game without a screen: Main loads the GameScreen scene through Start, then for each
 * line read from input calls Play and prints Show's one-line state. Build is handed to
 * Host.AddScene and runs inside every load of that scene, wiring up each object and prefab and
 * leaving the new GameScreen in screen. Play uses that field to reach the buttons it presses. It
 * also uses it to notice that a frame loaded a new scene, and then runs one more frame so the new
 * objects have started before Show reads them.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Plays the host's part, and no more: builds the GameScreen scene as the Unity scene holds it, with blank
// placeholder art, loads it, turns typed lines into touches, runs frames and prints what the screen shows.
public static class GameScene
{
	/// <summary>
	/// Replaced by Build on each load of GameScreen; after a load of another scene it still holds
	/// the destroyed component, which tests false.
	/// </summary>
	public static GameScreen screen;
	/// <summary>
	/// The order fixes both layout and index: MyJoystick numbers buttons by position, so left is 0,
	/// right 1, jump 2, fire 3 and pause 4.
	/// </summary>
	static readonly string[] joystickButtons = { "left", "right", "jump", "fire", "pause" };
	const int groundLayer = 8;

	public static void Main()
	{
		Start();
		Console.WriteLine(Show());
		for (string line; (line = Console.ReadLine()) != null;)
		{
			Play(line);
			Console.WriteLine(Show());
		}
	}

	// Loads the scene and runs its first frame.
	public static void Start()
	{
		Host.AddScene("GameScreen", Build);
		Application.LoadLevel("GameScreen");
		// LoadLevel only records the name; this frame performs the load, and Play's extra frame
		// then starts the built objects.
		Play("");
	}

	// One typed line: a touch or a wait, then a frame, and one more when it loaded a scene, whose objects start then.
	public static void Play(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string word = words.Length > 0 ? words[0] : "";
		if (screen)
		{
			GameObject[] buttons = screen.myJoystick.pkButtons.Select(b => b.gameObject).ToArray();
			int index = Array.IndexOf(joystickButtons, word);
			// Both direction buttons are released first, so one is never left held; stop is not in
			// the list, so it only releases.
			if (word == "left" || word == "right" || word == "stop")
			{
				buttons[0].SendMessage("OnMouseUp");
				buttons[1].SendMessage("OnMouseUp");
				if (index >= 0)
				{
					buttons[index].SendMessage("OnMouseDown");
				}
			}
			else if (index >= 0)
			{
				Tap(buttons[index]);
			}
			else if (word == "dialog")
			{
				// The dialog index must be present and from 0 to 2, else indexing or parsing
				// throws; a hidden dialog ignores the click, since SendMessage skips inactive
				// objects.
				Tap(screen.dialog.pkButtons[int.Parse(words[1])].gameObject);
			}
		}
		// Runs S / 0.02 frames, rounded up: wait 1 gives 50, or 51 with the frame below; words[1]
		// is parsed only when word is wait.
		for (int i = 0; word == "wait" && i < float.Parse(words[1], CultureInfo.InvariantCulture) / Host.frameLength; i++)
		{
			Host.RunFrame();
		}
		GameScreen before = screen;
		Host.RunFrame();
		if (!ReferenceEquals(screen, before))
		{
			Host.RunFrame();
		}
	}

	/// <summary>
	/// The three messages of a real click, in order: down presses, up releases, and up-as-button
	/// reports the click to the listener.
	/// </summary>
	static void Tap(GameObject button)
	{
		button.SendMessage("OnMouseDown");
		button.SendMessage("OnMouseUp");
		button.SendMessage("OnMouseUpAsButton");
	}

	public static string Show()
	{
		string line = Application.loadedLevelName;
		if (screen)
		{
			TopLayer top = screen.topLayer;
			Vector3 p = screen.character.transform.position;
			line += string.Create(CultureInfo.InvariantCulture, $" level {top.levelText.text} hearts {top.heartText.text} gold {top.goldText.text} x {p.x:F2} y {p.y:F2}");
			if (screen.dialog.gameObject.activeSelf)
			{
				line += " dialog " + screen.dialog.title.GetComponent<SpriteRenderer>().sprite.name;
			}
		}
		return line;
	}

	/// <summary>
	/// The parent is set before the local position because setting a parent keeps the world
	/// position; in the other order (x, y) would stay a world position.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	// A blank sprite, named for what it shows.
	static GameObject Art(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject g = Make(name, parent, x, y);
		g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return g;
	}

	static GameObject Box(GameObject g, float width, float height, bool isTrigger = true)
	{
		BoxCollider2D box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector3(width, height, 0);
		box.isTrigger = isTrigger;
		return g;
	}

	static GameObject Prefab(string name) => Host.Prefab(Box(Art(name), 1, 1));

	static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

	static void Build()
	{
		foreach (string sound in new[] { "boss", "enemydie", "lose", "win", "forest", "cave" })
		{
			Host.AddResource("Sounds/" + sound, new AudioClip { name = sound });
		}

		// One map for every level: a pit between x 9 and 13, the boss arena from 310 to 323, the end of the ground at 326.
		GameObject goMap = Host.Prefab(Make("Map"));
		Map map = goMap.AddComponent<Map>();
		goMap.AddComponent<MapObject>();
		// Centre 2 and width 14 span x -5 to 9; centre 169.5 and width 313 span 13 to 326.
		Box(Art("ground", goMap.transform, 2, -1), 14, 2, false).layer = groundLayer;
		Box(Art("ground", goMap.transform, 169.5f, -1), 313, 2, false).layer = groundLayer;
		// Map keeps this hidden until the player it was given reaches x 308.
		map.bossLand = Art("bossLand", goMap.transform, 308, 1);
		map.objectLayer = Make("objectLayer", goMap.transform).transform;
		foreach ((string name, float x, float y) in new[] { ("start", 1, 1), ("coin", 4, 1), ("coin", 5, 1), ("coin", 6, 1f), ("rock", 15, 0.5f),
			("springs", 17, -1), ("thorn", 19, 0.5f), ("bridge", 25, 0.3f), ("relive", 30, 1), ("boss", 316, 2), ("end", 320, 1) })
		{
			Make(name, map.objectLayer, x, y);
		}
		for (int level = 1; level <= 32; level++)
		{
			Host.AddResource("Maps/Map" + level, goMap);
		}

		GameObject camera = Make("Main Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		CameraController cameraController = camera.AddComponent<CameraController>();
		// Character calls Character_CollisionDeadLine when it enters this trigger, found by name;
		// at y -4 it lies under the ground, whose top is at y 0.
		cameraController.deadLine = Box(Make("deadLine", null, 0, -4), 2, 1).transform;

		GameObject hero = Box(Art("Player"), 0.8f, 1.6f, false);
		Character character = cameraController.character = hero.AddComponent<Character>();
		// At -0.8, half the box height, the check sits at the hero's feet.
		character.groundCheck = Make("groundCheck", hero.transform, 0, -0.8f).transform;
		character.whatIsGround = 1 << groundLayer;
		character.gun = Make("gun", hero.transform, 0.5f, 0).AddComponent<Gun>();
		character.gun.axePrefab = Prefab("axe");
		// A prefab's components never wake, since Host.Wake skips objects that are not live; each
		// copy made by Instantiate wakes instead.
		character.gun.axePrefab.AddComponent<Axe>();
		EffectLayer effectLayer = character.gun.effectLayer = Make("EffectLayer").AddComponent<EffectLayer>();
		effectLayer.dieEffectPrefabs = new[] { Host.Prefab(Art("dieEffect1")), Host.Prefab(Art("dieEffect2")) };
		Array.ForEach(effectLayer.dieEffectPrefabs, e => e.AddComponent<DieEffect>());
		LeafLayer leafLayer = character.leafLayer = Make("LeafLayer").AddComponent<LeafLayer>();
		leafLayer.leafPrefab = Host.Prefab(Art("leaf"));
		leafLayer.leafPrefab.AddComponent<Leaf>();
		leafLayer.leafSprites = Sprites("darkLeaf1", "darkLeaf2", "leaf1", "leaf2");
		leafLayer.player = hero.transform;

		MapCreator mapCreator = Make("MapCreator").AddComponent<MapCreator>();
		// Each public GameObject field gets a prefab named after the field without Prefab, so
		// endPrefab gets end; the bridgePrefabs array is not matched and is filled below.
		foreach (FieldInfo f in typeof(MapCreator).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			f.SetValue(mapCreator, Prefab(f.Name.Replace("Prefab", "")));
		}
		mapCreator.endPrefab.AddComponent<End>();
		mapCreator.bridgePrefabs = Enumerable.Range(1, 4).Select(i => Prefab("bridge" + i)).ToArray();

		// The bonus coins wait above the screen until they drop.
		GameObject goBonus = Make("BonusLayer", camera.transform, 0, 6);
		// Seven coins at x -6, -4 and so on up to 6, each a trigger named coin that Character
		// collects.
		for (int x = -6; x <= 6; x += 2)
		{
			Box(Art("coin", goBonus.transform, x, 0), 1, 1);
		}
		BonusLayer bonusLayer = goBonus.AddComponent<BonusLayer>();
		goBonus.SetActive(false);

		TopLayer topLayer = Make("TopLayer", camera.transform).AddComponent<TopLayer>();
		topLayer.heartText = Make("heart", topLayer.transform).AddComponent<TextMesh>();
		topLayer.goldText = Make("gold", topLayer.transform).AddComponent<TextMesh>();
		topLayer.giftText = Make("gift", topLayer.transform).AddComponent<TextMesh>();
		topLayer.levelText = Make("level", topLayer.transform).AddComponent<TextMesh>();
		// setParticle shows the one at a background index: leaves for 0 (forest) and snow for 1
		// (cave).
		topLayer.particles = new[] { Make("leaves", topLayer.transform), Make("snow", topLayer.transform) };
		foreach (GameObject particle in topLayer.particles)
		{
			particle.AddComponent<ParticleSystem>();
			particle.AddComponent<Renderer>();
			particle.AddComponent<MyParticle>();
			particle.SetActive(false);
		}

		GameObject[] bossPrefabs = new GameObject[4];
		for (int i = 0; i < bossPrefabs.Length; i++)
		{
			// The ground check at -1 is the bottom of the 2 by 2 box; the out check sits 1.2 ahead
			// and 1.2 below.
			bossPrefabs[i] = Host.Prefab(Box(Art("boss" + (i + 1)), 2, 2, false));
			Boss boss = bossPrefabs[i].AddComponent<Boss>();
			bossPrefabs[i].AddComponent<Animator>();
			bossPrefabs[i].AddComponent<Rigidbody2D>();
			boss.groundCheck = Make("groundCheck", bossPrefabs[i].transform, 0, -1).transform;
			boss.outCheck = Make("outCheck", bossPrefabs[i].transform, 1.2f, -1.2f).transform;
			boss.whatIsGround = 1 << groundLayer;
		}

		MyJoystick myJoystick = Make("MyJoystick", camera.transform).AddComponent<MyJoystick>();
		myJoystick.pkButtons = joystickButtons.Select((n, i) => Art(n, myJoystick.transform, 3 * i - 6, -4).AddComponent<PKButton>()).ToArray();
		myJoystick.character = character;

		BackGround backGround = Make("BackGround").AddComponent<BackGround>();
		backGround.backGrounds = new[] { Art("forest", backGround.transform), Art("cave", backGround.transform) };
		backGround.musicNames = new[] { "forest", "cave" };

		Dialog dialog = Make("Dialog", camera.transform).AddComponent<Dialog>();
		dialog.title = Art("title", dialog.transform);
		dialog.pkButtons = Enumerable.Range(0, 3).Select(i => Art("button" + i, dialog.transform).AddComponent<PKButton>()).ToArray();
		dialog.snail = Art("snail", dialog.transform);
		dialog.titleSprites = Sprites("pause", "win", "gameover");
		dialog.buttonSprites = Sprites("restart", "next", "resume", "menu");
		dialog.snailSprites = Sprites("snail");
		dialog.gameObject.SetActive(false);

		// Made last, with its references set right after AddComponent; Wake does nothing while
		// building, so Awake sees them all when Load wakes the scene.
		screen = Make("GameScreen").AddComponent<GameScreen>();
		screen.mapCreator = mapCreator;
		screen.character = character;
		screen.bonusLayer = bonusLayer;
		screen.topLayer = topLayer;
		screen.bossPrefabs = bossPrefabs;
		screen.myJoystick = myJoystick;
		screen.backGround = backGround;
		screen.dialog = dialog;
	}
}
