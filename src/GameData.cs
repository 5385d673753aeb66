/*
 * Keeps game-wide state in static fields, including a 61×61 grid, per-level move goals and best
 * move counts, medals, inventory counts and the player and lawnmower objects. GameData.Start logs
 * an analytics view, registers for "levelComplete" messages, finds the tagged objects and the UI
 * controller, and fills the grid with -9. LoadPlayerPrefs restores options and saved moves from
 * PlayerPrefs, places the d-pad and inventory icons on the chosen side, and derives medals from
 * nMovesGoal. _LevelComplete scores a finished level against the same goals and saves a better
 * result under the key LoadPlayerPrefs reads. LawnMowerStats counts moves, and MeshFix builds an
 * eight-submesh placeholder mesh.
 */
using System;

using System.Collections; using System.Collections.Generic; using UnityEngine;

[Serializable]
public class GameData : MonoBehaviour
{
	[NonSerialized]
	public static bool bLite;

	[NonSerialized]
	public static int nIsoGridSize = 4;

	[NonSerialized]
	public static int nSize = 61;

	[NonSerialized]
	public static int[] nDirectionalValue = { -2 * nSize, 2, 2 * nSize, -2 };

	[NonSerialized]
	public static int nDropDistance = 200;

	[NonSerialized]
	public static int[] nGrid = new int[3721];

	[NonSerialized]
	public static int[,] nMovesGoal = new int[3, 50];

	[NonSerialized]
	public static int[] nLGridPos = new int[50];

	[NonSerialized]
	public static int[] nPGridPos = new int[50];

	[NonSerialized]
	public static int[] nMoves = new int[100];

	[NonSerialized]
	public static int[] nMedalEarned = new int[100];

	[NonSerialized]
	public static bool bTorch = true;

	[NonSerialized]
	public static int nGameState = -1;

	[NonSerialized]
	public static int nLevelComplete = -1;

	[NonSerialized]
	public static int nMaxColumns;

	[NonSerialized]
	public static int nMaxRows;

	[NonSerialized]
	public static int nNightMode;

	[NonSerialized]
	public static GameObject goPlayerObject;

	[NonSerialized]
	public static GameObject goLawnmowerObject;

	[NonSerialized]
	public static Sprite spPlayerSprite;

	[NonSerialized]
	public static Sprite spLawnmowerSprite;

	[NonSerialized]
	public static bool bSpawned;

	[NonSerialized]
	public static bool bTutorialDone;

	[NonSerialized]
	public static bool bPlayerController;

	public GameObject goGUIObject;

	public GUIController script;

	[NonSerialized]
	public static int nGrassRemaining;

	[NonSerialized]
	public static int nArcadeLevel;

	[NonSerialized]
	public static int nKeys;

	[NonSerialized]
	public static int nSeeds;

	[NonSerialized]
	public static bool bAxe;

	[NonSerialized]
	public static int nCurrentMedal;

	[NonSerialized]
	public static int nStarsEarned;

	[NonSerialized]
	public static int nLevelStartTime;

	[NonSerialized]
	public static int nTotalPlayTime;

	[NonSerialized]
	public static int nTutorialViewTime;

	[NonSerialized]
	public static int dPadXOffset;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		Playtomic.Initialize(0L, "YOUR_PLAYTOMIC_GUID", "YOUR_PLAYTOMIC_API_KEY");
		Playtomic.Log.View();
		Messenger.instance.Listen("levelComplete", this);
		goPlayerObject = GameObject.FindGameObjectWithTag("GameController");
		goLawnmowerObject = GameObject.FindGameObjectWithTag("LawnMower");
		goGUIObject = GameObject.Find("UI");
		script = (GUIController)goGUIObject.GetComponent("GUIController");
		for (int i = 0; i < nGrid.Length; i++)
		{
			// Every cell starts at -9.
			nGrid[i] = -9;
		}
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so on a first run every option below reads
	/// as state 0.
	/// </summary>
	public static void LoadPlayerPrefs()
	{
		CheckUpdate();
		AudioController.volumeState = PlayerPrefs.GetInt("Volume State");
		new MessageVolumeChanged();
		GUIController.soundGUI.state = AudioController.volumeState;
		GUIController.levelSelectPage = PlayerPrefs.GetInt("Level Select Page");
		GUIController.optionLeftDPad.state = PlayerPrefs.GetInt("Options: DPad");
		if (GUIController.optionLeftDPad.state == 0)
		{
			dPadXOffset = 0;
		}
		else
		{
			dPadXOffset = 1;
		}

		// With dPadXOffset 0 the pads are anchored at the right edge, and with 1 at the left. For
		// example, with scale 1 and width 1024, pads 0 and 1 go to 180 + 678 = 858 or to 180, and
		// pads 2 and 3 go to 683 or to 5.
		float dPadX = 180 * GUIController.nScale + ((1 - dPadXOffset) * (Screen.width - 346 * GUIController.nScale));
		Vector3 center = GUIController.dPad[0].position;
		center.x = dPadX;
		GUIController.dPad[0].position = center;
		dPadX = 180 * GUIController.nScale + ((1 - dPadXOffset) * (Screen.width - 346 * GUIController.nScale));
		center = GUIController.dPad[1].position;
		center.x = dPadX;
		GUIController.dPad[1].position = center;
		dPadX = 5 * GUIController.nScale + ((1 - dPadXOffset) * (Screen.width - 346 * GUIController.nScale));
		center = GUIController.dPad[2].position;
		center.x = dPadX;
		GUIController.dPad[2].position = center;
		dPadX = 5 * GUIController.nScale + ((1 - dPadXOffset) * (Screen.width - 346 * GUIController.nScale));
		center = GUIController.dPad[3].position;
		center.x = dPadX;
		GUIController.dPad[3].position = center;
		// A quarter of nWidthExtra, clamped to 0..20, widens the gaps between icon groups. Seeds
		// use twice this value and the axe three times.
		float widthAddition = Mathf.Clamp(GUIController.nWidthExtra / 4, 0, 20);
		for (int i = 3; i >= 0; i--)
		{
			// dPadXOffset is only ever 0 or 1, so exactly one term applies. With scale 1, no extra
			// width and offset 0, keys 0..3 sit at 176..212. With offset 1 on a 1024-wide screen
			// they sit at 714..750, still 12 apart and in the same order.
			dPadX = (1 - dPadXOffset) * ((176 + 12 * i) * GUIController.nScale + widthAddition) + dPadXOffset * (Screen.width - widthAddition - (274 + 12 * (3 - i)) * GUIController.nScale);
			center = GUIController.keyGUI[i].position;
			center.x = dPadX;
			GUIController.keyGUI[i].position = center;
			dPadX = (1 - dPadXOffset) * ((318 + 12 * i) * GUIController.nScale + 2 * widthAddition) + dPadXOffset * (Screen.width - 2 * widthAddition - (410 + 12 * (3 - i)) * GUIController.nScale);
			center = GUIController.seedGUI[i].position;
			center.x = dPadX;
			GUIController.seedGUI[i].position = center;
		}

		dPadX = (1 - dPadXOffset) * (458 * GUIController.nScale + 3 * widthAddition) + dPadXOffset * (Screen.width - 3 * widthAddition - 582 * GUIController.nScale);
		center = GUIController.axeGUI.position;
		center.x = dPadX;
		GUIController.axeGUI.position = center;
		// The mower button goes on the side opposite the d-pad: near x = 0..10 when offset is 0,
		// or 166 × scale in from the right edge when it is 1.
		dPadX = (1 - dPadXOffset) * Mathf.Clamp(GUIController.nWidthExtra / 2, 0, 10) + dPadXOffset * (Screen.width - 166 * GUIController.nScale - Mathf.Clamp(GUIController.nWidthExtra / 2, 0, 10));
		center = GUIController.lawnmowerButton.position;
		center.x = dPadX;
		GUIController.lawnmowerButton.position = center;
		GUIController.optionAutoCamera.state = PlayerPrefs.GetInt("Options: Auto Camera");
		// Stored state 0, including a missing key, turns auto-centring on.
		if (GUIController.optionAutoCamera.state == 0)
		{
			CameraController.bAutoCenter = true;
		}
		else
		{
			CameraController.bAutoCenter = false;
		}

		// Only pages 1 and 2 are valid; anything else, including the 0 from a missing key, is
		// reset to 1 and saved.
		if (GUIController.levelSelectPage <= 0 || GUIController.levelSelectPage > 2)
		{
			GUIController.levelSelectPage = 1;
			PlayerPrefs.SetInt("Level Select Page", 1);
		}

		for (int i = 0; i < nMoves.Length; i++)
		{
			// A count of 0 means the level has no saved result and is skipped.
			nMoves[i] = PlayerPrefs.GetInt("Moves Level " + i);
			if (nMoves[i] > 0)
			{
				// Row 2 is checked first, so the best medal whose limit the count meets is
				// awarded. With limits 20/15/10 in rows 0/1/2, 14 moves gives medal 2. A count
				// above all three limits leaves the entry unchanged.
				if (nMoves[i] <= nMovesGoal[2, i - 1])
				{
					nMedalEarned[i] = 3;
				}
				else if (nMoves[i] <= nMovesGoal[1, i - 1])
				{
					nMedalEarned[i] = 2;
				}
				else if (nMoves[i] <= nMovesGoal[0, i - 1])
				{
					nMedalEarned[i] = 1;
				}
			}
		}
	}

	public static void CheckUpdate()
	{
		// GetFloat returns 0 when the key is absent, so 1.13 is written only on the first run.
		float fLastVersion = PlayerPrefs.GetFloat("Last Update");
		if (fLastVersion == 0)
		{
			PlayerPrefs.SetFloat("Last Update", 1.13f);
		}
	}

	public virtual void _LevelComplete(MessageLevelComplete msg)
	{
		if (nLevelComplete == -1)
		{
			nLevelComplete = 1;
			// nArcadeLevel must be at least 1 here, because column nArcadeLevel - 1 is read.
			if (LawnMowerStats.nTotalMoves <= nMovesGoal[2, nArcadeLevel - 1])
			{
				nCurrentMedal = 3;
			}
			else if (LawnMowerStats.nTotalMoves <= nMovesGoal[1, nArcadeLevel - 1])
			{
				nCurrentMedal = 2;
			}
			else if (LawnMowerStats.nTotalMoves <= nMovesGoal[0, nArcadeLevel - 1])
			{
				nCurrentMedal = 1;
			}
			else
			{
				// Exceeding every limit scores medal 0 for this run.
				nCurrentMedal = 0;
			}

			// The result is kept only if it uses fewer moves than the saved count, or if nothing
			// is saved yet (0). The medal, the PlayerPrefs entry and nMoves are then updated
			// together.
			if (LawnMowerStats.nTotalMoves < nMoves[nArcadeLevel] || nMoves[nArcadeLevel] == 0)
			{
				nMedalEarned[nArcadeLevel] = nCurrentMedal;
				PlayerPrefs.SetInt("Moves Level " + nArcadeLevel, LawnMowerStats.nTotalMoves);
				nMoves[nArcadeLevel] = LawnMowerStats.nTotalMoves;
			}
		}

		// This runs on every message, including repeats that skip scoring.
		script.ChangeGameState(12);
	}

	public static void ResetPlayerPosition(int nGridPos)
	{
		// The object is moved only if it was found, but the logical grid position and facing are
		// always reset. Facing uses nDirectionalValue[1], the +2 offset.
		if (goPlayerObject)
		{
			Vector3 temp = goPlayerObject.transform.position;
			temp.x = Functions.FindXPosition(nGridPos);
			temp.y = Functions.FindYPosition(nGridPos);
			goPlayerObject.transform.position = temp;
		}

		Movement.nGridPosition = nGridPos;
		Movement.nFacingDirection = nDirectionalValue[1];
		// Called after Movement.nGridPosition is updated, so it works from the new cell.
		SpriteController.ProcessAdjacentSpriteColor();
	}

	public static void ResetLawnmowerPosition(int nGridPos)
	{
		if (goLawnmowerObject)
		{
			Vector3 temp = goLawnmowerObject.transform.position;
			temp.x = Functions.FindXPosition(nGridPos);
			temp.y = Functions.FindYPosition(nGridPos);
			goLawnmowerObject.transform.position = temp;
		}

		Follow.nGridPosition = nGridPos;
		Follow.nFacingDirection = nDirectionalValue[1];
	}

	/// <summary>
	/// Clears only the per-level fields; saved moves, medals, the grid and inventory counts are
	/// left as they are.
	/// </summary>
	public static void ResetAll()
	{
		nLevelComplete = -1;
		nGrassRemaining = 0;
		nArcadeLevel = 0;
		nMaxColumns = 0;
		nMaxRows = 0;
	}

	public static void CountStars()
	{
		int nTotal = 0;
		// Sums all 100 medal entries. Each entry is 0 to 3, so the total is at most 300.
		foreach (int nEarned in nMedalEarned)
		{
			nTotal += nEarned;
		}

		nStarsEarned = nTotal;
	}
}

[Serializable]
public class LawnMowerStats : MonoBehaviour
{
	[NonSerialized]
	public static int nGasAvailable = 1;

	[NonSerialized]
	public static int nCurrentX;

	[NonSerialized]
	public static int nCurrentY;

	[NonSerialized]
	public static int nTotalMoves;

	public virtual void Awake()
	{
		// Moves this object to the world origin and sets Movement's grid position, not Follow's,
		// to cell 0.
		SetPosition();
	}

	public virtual void Start()
	{
		Messenger.instance.Listen("playerMoved", this);
	}

	public virtual void Update()
	{
		// The casts truncate toward zero, so x = -0.7 gives 0 and 2.9 gives 2.
		nCurrentX = (int)(transform.position.x);
		nCurrentY = (int)(transform.position.y);
	}

	public virtual void _PlayerMoved(MessagePlayerMoved msg)
	{
		// Adds one per "playerMoved" message; _LevelComplete compares this total with the move
		// goals.
		nTotalMoves++;
	}

	public virtual void SetPosition()
	{
		Vector3 temp = transform.position;
		temp.x = 0;
		temp.y = 0;
		transform.position = temp;
		Movement.nGridPosition = 0;
	}
}

[Serializable]
public class MeshFix : MonoBehaviour
{
	public Mesh m;

	public GameObject goObject;

	public MeshFilter filter;

	public MeshRenderer mRenderer;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// All three vertices are at the origin, so the triangle has zero area and its UVs are all
		// (0, 0).
		Vector3[] vertices = new Vector3[3] { new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0)};
		int[] triangles = new int[3] { 0, 1, 2};
		m = new Mesh();
		m.vertices = vertices;
		m.triangles = triangles;
		Vector2[] uv = new Vector2[3] { new Vector2(vertices[0].x, vertices[0].z), new Vector2(vertices[1].x, vertices[1].z), new Vector2(vertices[2].x, vertices[2].z)};
		m.uv = uv;
		goObject.AddComponent(typeof(MeshFilter));
		filter = (MeshFilter)goObject.GetComponent(typeof(MeshFilter));
		filter.mesh = m;
		// goObject must already carry a MeshRenderer; only the MeshFilter is added here.
		mRenderer = (MeshRenderer)goObject.GetComponent(typeof(MeshRenderer));
		Bounds rendererBounds = mRenderer.bounds;
		// Bounds of ±10000 on every axis keep the renderer inside almost any camera view, so it is
		// not culled.
		rendererBounds.SetMinMax(new Vector3(-10000, -10000, -10000), new Vector3(10000, 10000, 10000));
		mRenderer.bounds = rendererBounds;
		m.bounds.SetMinMax(new Vector3(-10000, -10000, -10000), new Vector3(10000, 10000, 10000));
		m.RecalculateBounds();
		// Seven UIToolkit materials plus the sprite sheet, one for each of the eight submeshes set
		// next.
		Material[] mats = new Material[8] { (Material)Resources.Load("UIToolkitMaterial 0", typeof(Material)), (Material)Resources.Load("UIToolkitMaterial 1", typeof(Material)), (Material)Resources.Load("UIToolkitMaterial 2", typeof(Material)), (Material)Resources.Load("UIToolkitMaterial 3", typeof(Material)), (Material)Resources.Load("UIToolkitMaterial 4", typeof(Material)), (Material)Resources.Load("UIToolkitMaterial 5", typeof(Material)), (Material)Resources.Load("UIToolkitMaterial 6", typeof(Material)), (Material)Resources.Load("SpriteSheet", typeof(Material))};
		m.subMeshCount = 8;
		int i;
		// The loop is bounded by the renderer's material count, so mats must hold at least that
		// many entries. The renderer hands out a copy of its materials, so the copy is set back.
		Material[] rendererMats = mRenderer.materials;
		for (i = 0; i < rendererMats.Length; i++)
		{
			// Each submesh reuses the same degenerate triangle, so every material slot has a
			// submesh to draw.
			m.SetTriangles(triangles, i);
			rendererMats[i] = mats[i];
		}
		mRenderer.materials = rendererMats;
	}

	public virtual void Update()
	{
	}
}

[Serializable]
public class MouseMovement : MonoBehaviour
{
	private Vector3 mousePosition;

	private Vector3 worldPosition;

	private int row;

	private int column;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}
}
