// The start: it plays the Unity player's part. It builds the scene that the Unity scene would hold
// from the game's own classes (placeholder clips, textures and materials), runs the frames, feeds
// the keys and touches read from standard input, one command a line, and after each command shows
// what a player would see: the level as a text map and a status line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Host
{
	static List<GameObject> prefabs = new List<GameObject>();

	public static void Main()
	{
		BuildScene();
		Settle();
		Console.Write(Show());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			Run(line);
			Console.Write(Show());
		}
	}

	// Made inactive, so that its fields can be filled before it wakes, as a scene loads.
	static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type type in components) go.AddComponent(type);
		return go;
	}

	// A prefab is a template that stays inactive: Find doesn't see it and it gets no messages.
	static GameObject Prefab(string tag, params Type[] components)
	{
		GameObject go = Make(tag, components);
		go.tag = tag;
		prefabs.Add(go);
		return go;
	}

	public static void BuildScene()
	{
		Make("_SpriteManager", typeof(SpriteManager));
		Make("_GameData", typeof(GameData));
		Spawner spawner = Make("_Spawner", typeof(Spawner)).GetComponent<Spawner>();
		spawner.tPlayer = Prefab("GameController", typeof(Movement), typeof(LawnMowerStats)).transform;
		spawner.tLawnmower = Prefab("LawnMower", typeof(Follow)).transform;
		spawner.tPlayerController = spawner.tPlayer.gameObject;
		spawner.tLawnMower = spawner.tLawnmower.gameObject;
		spawner.tIsoCutGrass = Prefab("CutGrass", typeof(BehaviorGrass));
		spawner.tIsoGrass = Prefab("Grass", typeof(BehaviorGrass));
		spawner.tIsoTallGrass = Prefab("TallGrass", typeof(BehaviorGrass));
		spawner.tIsoBabyGrass = Prefab("BabyGrass", typeof(BehaviorGrass));
		spawner.tIsoMud = Prefab("Mud", typeof(BehaviorGrass));
		spawner.tIsoTree = Prefab("Tree", typeof(BehaviorGrass));
		spawner.tIsoRock = Prefab("Boulder", typeof(BehaviorGrass));
		spawner.tIsoFenceWest = Prefab("FenceWest", typeof(BehaviorGrass));
		spawner.tIsoFenceEast = Prefab("FenceEast", typeof(BehaviorGrass));
		spawner.tIsoGateLocked = Prefab("GateLocked", typeof(BehaviorGrass));
		spawner.tIsoGateDirectional = Prefab("Gate", typeof(BehaviorGrass));
		spawner.tIsoKey = Prefab("Key", typeof(BehaviorGrass));
		spawner.tIsoSeed = Prefab("Seed", typeof(BehaviorGrass));
		spawner.tIsoAxe = Prefab("Axe", typeof(BehaviorGrass));
		Make("_SpriteController", typeof(SpriteController));
		Make("UI", typeof(GUIController));

		GameObject cameraObject = Make("Main Camera", typeof(Camera), typeof(CameraController), typeof(TouchManager));
		cameraObject.tag = "MainCamera";
		cameraObject.transform.position = new Vector3(0, 0, -10);
		Camera camera = cameraObject.GetComponent<Camera>();
		camera.orthographicSize = 40;
		cameraObject.GetComponent<CameraController>().goMainCamera = camera;
		cameraObject.GetComponent<TouchManager>().mainCamera = camera;

		GameObject audioObject = Make("_Audio", typeof(AudioController));
		AudioController audio = audioObject.GetComponent<AudioController>();
		audio.audioSource = audioObject.AddComponent<AudioSource>();
		audio.effectSource = audioObject.AddComponent<AudioSource>();
		audio.MusicSource = audioObject.AddComponent<AudioSource>();
		// A placeholder clip, named after its field, in every clip field.
		foreach (FieldInfo field in typeof(AudioController).GetFields())
			if (field.FieldType == typeof(AudioClip)) field.SetValue(audio, new AudioClip(field.Name, 0.5f));
		audio.MusicSource.clip = audio.titleMusic;
		audio.MusicSource.loop = true;
		Make("Title Music", typeof(MusicController));

		BGController background = Make("_Background", typeof(BGController)).GetComponent<BGController>();
		background.mainMenuBG = Make("Main Menu BG", typeof(GUITexture)).GetComponent<GUITexture>();
		background.skyBG = Make("Sky BG", typeof(GUITexture)).GetComponent<GUITexture>();

		GameObject meshObject = Make("_MeshFixTarget", typeof(MeshRenderer));
		MeshRenderer meshRenderer = meshObject.GetComponent<MeshRenderer>();
		meshRenderer.materials = new Material[8];
		Make("_MeshFix", typeof(MeshFix)).GetComponent<MeshFix>().goObject = meshObject;

		// The scene is loaded: everything but the prefabs wakes, in the order above.
		foreach (GameObject go in PlayerLoop.objects.ToArray())
			if (!prefabs.Contains(go)) go.SetActive(true);
	}

	/// <summary>
	/// Runs at least two frames, so that every Start has run and its messages are delivered, then
	/// on while coroutines (spawning, tiles dropping, sounds) are running, a minute at most.
	/// </summary>
	public static void Settle()
	{
		for (int i = 0; i < 2 || (PlayerLoop.bCoroutinesRunning && i < 3000); i++) PlayerLoop.RunFrame();
	}

	public static void Run(string command)
	{
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words[0])
		{
			case "Up":
			case "Down":
			case "Left":
			case "Right":
			case "Space":
				Input.PressButton(words[0]);
				PlayerLoop.RunFrame();
				break;
			case "tap":
				UISprite widget = Widget(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
				Drag(widget.position.x + widget.width / 2, Screen.height + widget.position.y - widget.height / 2, 0, 0);
				break;
			case "touch":
				Drag(Number(words[1]), Number(words[2]), 0, 0);
				break;
			case "drag":
				Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
				break;
			case "pinch":
				Pinch(Number(words[1]));
				break;
			case "wait":
				float fEnd = Time.time + Number(words[1]);
				while (Time.time < fEnd) PlayerLoop.RunFrame();
				break;
			default:
				Console.WriteLine("unknown command: " + command);
				return;
		}
		Settle();
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static UISprite Widget(string name, int index)
	{
		object value = typeof(GUIController).GetField(name).GetValue(null);
		return value is UISprite[] ? ((UISprite[])value)[index] : (UISprite)value;
	}

	static Touch Finger(int id, float x, float y, float dx, float dy, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.fingerId = id;
		touch.position = new Vector2(x, y);
		touch.deltaPosition = new Vector2(dx, dy);
		touch.deltaTime = Time.deltaTime;
		touch.phase = phase;
		return touch;
	}

	static void Frame(params Touch[] touches)
	{
		foreach (Touch touch in touches) Input.AddTouch(touch);
		PlayerLoop.RunFrame();
	}

	// One finger down at (x, y), moved by (dx, dy) if at all, and lifted: a tap when it didn't move.
	static void Drag(float x, float y, float dx, float dy)
	{
		Frame(Finger(0, x, y, 0, 0, TouchPhase.Began));
		if (dx != 0 || dy != 0) Frame(Finger(0, x + dx, y + dy, dx, dy, TouchPhase.Moved));
		Frame(Finger(0, x + dx, y + dy, 0, 0, TouchPhase.Ended));
	}

	// Two fingers around the screen's centre moving apart by d pixels (together when negative),
	// 10 pixels a frame; they end at least 100 apart.
	static void Pinch(float d)
	{
		float fHalfGap = 50 + Math.Max(0, -d) / 2;
		float fLeft = Screen.width / 2f - fHalfGap, fRight = Screen.width / 2f + fHalfGap, fY = Screen.height / 2f;
		int nSteps = Math.Max(1, (int)Math.Ceiling(Math.Abs(d) / 10));
		float fStep = d / nSteps / 2;
		Frame(Finger(0, fLeft, fY, 0, 0, TouchPhase.Began), Finger(1, fRight, fY, 0, 0, TouchPhase.Began));
		for (int i = 0; i < nSteps; i++)
		{
			fLeft -= fStep;
			fRight += fStep;
			Frame(Finger(0, fLeft, fY, -fStep, 0, TouchPhase.Moved), Finger(1, fRight, fY, fStep, 0, TouchPhase.Moved));
		}
		Frame(Finger(0, fLeft, fY, 0, 0, TouchPhase.Ended), Finger(1, fRight, fY, 0, 0, TouchPhase.Ended));
	}

	static readonly string[] directions = { "up", "right", "down", "left" };

	static string Cell(int nCell) { return (nCell / GameData.nSize) + "," + (nCell % GameData.nSize); }

	/// <summary>
	/// The level's cells, row by row, then the status line and the GUI widgets that show.
	/// </summary>
	public static string Show()
	{
		StringBuilder text = new StringBuilder();
		if (GameData.nGameState == 11 || GameData.nGameState == 12)
			for (int nRow = 0; nRow < Spawner.nMaxRows; nRow++)
			{
				for (int nColumn = 0; nColumn < Spawner.nMaxColumns; nColumn++)
					text.Append(MapChar(nRow * GameData.nSize + nColumn, nRow % 2 == 1));
				text.AppendLine();
			}
		Camera camera = Camera.main;
		BGController background = GameObject.Find("_Background").GetComponent<BGController>();
		text.AppendLine(string.Format(CultureInfo.InvariantCulture,
			"state {0} | level {1} | player {2} facing {3} | mower {4}{5} | grass left {6} | keys {7} seeds {8} axe {9} | moves {10} | medal {11} stars {12} | camera ({13}, {14}) size {15} | volume {16} | background {17}",
			GameData.nGameState, GameData.nArcadeLevel, Cell(Movement.nGridPosition), directions[Functions.FacingToDirection(Movement.nFacingDirection)],
			Cell(Follow.nGridPosition), Movement.bMoveMower ? " attached" : "", GameData.nGrassRemaining, GameData.nKeys, GameData.nSeeds,
			GameData.bAxe ? "yes" : "no", LawnMowerStats.nTotalMoves, GameData.nCurrentMedal, GameData.nStarsEarned,
			camera.transform.position.x, camera.transform.position.y, camera.orthographicSize, AudioController.volumeState,
			background.mainMenuBG.enabled ? "menu" : background.skyBG.enabled ? "sky" : "none"));
		text.Append("gui:");
		foreach (FieldInfo field in typeof(GUIController).GetFields(BindingFlags.Static | BindingFlags.Public))
		{
			object value = field.GetValue(null);
			UISprite[] widgets = value is UISprite[] ? (UISprite[])value : value is UISprite ? new UISprite[] { (UISprite)value } : null;
			if (widgets == null) continue;
			int nShown = Array.FindAll(widgets, w => !w.hidden).Length;
			if (nShown == 0) continue;
			text.Append(" " + field.Name + (value is UISprite[] ? " x" + nShown : ""));
			UIStateButton button = value as UIStateButton;
			if (button != null) text.Append("(state " + button.state + (button.disabled ? ", disabled)" : ")"));
		}
		return text.AppendLine().ToString();
	}

	// Player P (@ with the mower, & on the mower's tile), mower M, items k s a, grass w, tall
	// grass W, baby grass v, cut grass . and _, mud ~, tree T, rock o, fences | -, locked gate G,
	// one-way gate g; a blank is empty or an open edge.
	static char MapChar(int nCell, bool bOddRow)
	{
		if (Movement.nGridPosition == nCell) return Movement.bMoveMower ? '@' : Follow.nGridPosition == nCell ? '&' : 'P';
		if (Follow.nGridPosition == nCell) return 'M';
		GameObject item = Spawner.tObject[nCell];
		if (item && item.tag != "Empty") return char.ToLower(item.tag[0]);
		GameObject tile = Spawner.tInstance[nCell];
		switch (GameData.nGrid[nCell])
		{
			case 0: return '.';
			case 1: return tile.tag == "BabyGrass" ? 'v' : 'w';
			case 2: return 'W';
			case 3: return '~';
			case -1: return 'T';
			case -2: return 'o';
			case -3: return bOddRow ? '-' : '|';
			case -4: return 'G';
			case -5: return 'g';
			case -6: return '_';
			default: return ' ';
		}
	}
}
