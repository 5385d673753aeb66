/*
 * Drives one grid tile: Awake finds its grid cell, Start subscribes to that cell's cut and seed
 * messages plus the shared tile drop. Cutting dispatches by the tile's tag to helpers that each
 * check their own tag, so at most one of them acts; they update GameData counters, swap the
 * sprite, retag the object and send messages. The last grass cut ends the level and starts the
 * tile drop, whose coroutine animates each tile down by nDropDistance.
 */
using System;
using System.Collections;
using UnityEngine;

public class BehaviorGrass : Tile {
	public Transform tCutGrass = null;
	public Transform tIsoCutGrass = null;
	public SpriteManager SM;
	
	public override void Awake() {
		nCurrentX = (int) transform.position.x;
		// The grid cell is taken from where the tile will rest after falling nDropDistance, so its
		// channel names match the post-drop layout.
		nCurrentY = (int) (transform.position.y - GameData.nDropDistance);
		LawnMowerObject = GameObject.FindGameObjectWithTag("LawnMower");
		PlayerObject = GameObject.FindGameObjectWithTag("GameController");
		
		nGridPosition = Functions.FindGridPosition(nCurrentX, nCurrentY);
	}
	
	public override void Start() {
		// Channel names carry nGridPosition, so Awake must already have run; Unity calls Awake
		// before Start.
		Messenger.instance.Listen("cutGrass" + nGridPosition, this);
		Messenger.instance.Listen("plantSeed" + nGridPosition, this);
		Messenger.instance.Listen("dropTiles", this);
	}
	
	public override void Update() {}
	
	public override IEnumerator _DropTiles(MessageDropTiles msg) {
		// A random 0 to 0.7 second wait staggers the tiles so they don't all fall at once.
		yield return new WaitForSeconds(UnityEngine.Random.value * 0.7f);
		float nFinalY = transform.position.y - GameData.nDropDistance;
		Vector3 vFinalVector3 = transform.position - new Vector3(0, -250, 0);
		int nAcceleration = 0;
		float fTime = 0;
		Vector3 vPosition;
		
		if (msg.nX == 0) {
			// Mode 0 falls at a constant 350 units per second.
			nAcceleration = -350;
			
			while (transform.position.y > nFinalY) {
				vPosition = transform.position;
				vPosition.y += Time.deltaTime * nAcceleration;
				transform.position = vPosition;
				yield return typeof(WaitForEndOfFrame);
			}
			
			float fSpringCoef = 25;
			
			// Damped bounce around the rest height: fSpringCoef shrinks by 25 per second, so it
			// reaches about 0 after 1 second. The loop ends once the tile is within 0.5 of rest
			// with coefficient below 1, or after 2 seconds.
			while (true) {
				vPosition = transform.position;
				vPosition.y = nFinalY - Mathf.Sin(fTime * 8) * fSpringCoef;
				transform.position = vPosition;
				fSpringCoef -= 25 * Time.deltaTime;
				fTime += Time.deltaTime;
				
				if (Mathf.Abs(transform.position.y - nFinalY) < 0.5F && fSpringCoef < 1)
					break;
				if (fTime > 2)
					break;
				yield return typeof(WaitForEndOfFrame);
			}
		} else if (msg.nX == 1) {
			// Mode 1 accelerates from rest. Starting at fTime 0.5, the first frame moves nothing,
			// then speed drops by (int)(0.25*50) = 12, and each later frame loses more as fTime
			// grows.
			fTime = 0.5F;
			while (transform.position.y > nFinalY) {
				vPosition = transform.position;
				vPosition.y += Time.deltaTime * nAcceleration;
				transform.position = vPosition;
				nAcceleration = (int) (nAcceleration - Mathf.Pow(fTime, 2) * 50);
				fTime += Time.deltaTime;
				
				if (fTime > 2)
					break;
				yield return typeof(WaitForEndOfFrame);
			}
		}
		
		// Snaps to the exact rest height, since per-frame steps usually overshoot it.
		vPosition = transform.position;
		vPosition.y = nFinalY;
		transform.position = vPosition;
	}
	
	public override void _CutGrass(MessageCutGrass msg) {
		// Cuts are ignored unless nLevelComplete is -1. A moving mower cuts grass; otherwise only
		// the gravel check runs.
		if (GameData.nLevelComplete == -1) {
			if (Movement.bMoveMower) {
				Grass();
				Key();
				Seed();
				Axe();
			} else {
				Gravel();
				Key();
				Seed();
				Axe();
			}
		}
	}
	
	public override void _PlantSeed() {
		if (transform.tag == "Mud") {
			new MessageChangeSpriteUV(nGridPosition, 0);
			gameObject.tag = "CutGrass";
			GameData.nGrid[nGridPosition] = 0;
			new MessageGotOrUsedItem("Seed");
		}
	}
	
	public override void Axe() {
		if (transform.tag == "Axe") {
			GameData.bAxe = true;
			new MessageEmptySpriteUV(nGridPosition);
			gameObject.tag = "Empty";
			new MessageGotOrUsedItem("Axe");
		}
	}
	
	public override void Grass() {
		// The tag is left unchanged here; only the sprite changes, to frame 0 for Grass and
		// TallGrass or -6 for BabyGrass.
		if (transform.tag == "Grass" || transform.tag == "TallGrass" || transform.tag == "BabyGrass") {
			GameData.nGrassRemaining--;
			
			if (transform.tag == "Grass" || transform.tag == "TallGrass")
				new MessageChangeSpriteUV(nGridPosition, 0);
			else if (transform.tag == "BabyGrass")
				new MessageChangeSpriteUV(nGridPosition, -6);
				
			Playtomic.Log.CustomMetric("Grass Mowed");
			PlayerPrefs.SetInt("Grass Mowed", PlayerPrefs.GetInt("Grass Mowed") + 1);
			
			// On the last grass, stops the mower, reattaches it and sends the drop in mode 1
			// before the level-complete message.
			if (GameData.nGrassRemaining == 0) {
				Movement.bMoveMower = false;
				SpriteController.HandlePlayerSprites(Movement.nFacingDirection);
				new MessageAttachLawnmower(true);
				new MessageDropTiles(1);
				new MessageLevelComplete();
			}
		}
	}
	
	public override void Gravel() {
		// Clears bHasMoved only when the player stands exactly on this gravel tile after a move.
		if (transform.tag == "Gravel" && transform.position == PlayerObject.transform.position && Movement.bHasMoved)
			Movement.bHasMoved = false;
	}
	
	public override void Key() {
		if (transform.tag == "Key") {
			GameData.nKeys++;
			new MessageEmptySpriteUV(nGridPosition);
			gameObject.tag = "Empty";
			new MessageGotOrUsedItem("Key");
			new MessagePlaySound("Key");
			Playtomic.Log.CustomMetric("Keys Collected");
			PlayerPrefs.SetInt("Keys Collected", PlayerPrefs.GetInt("Keys Collected") + 1);
		}
	}
	
	public override void Seed() {
		if (transform.tag == "Seed") {
			GameData.nSeeds++;
			new MessageEmptySpriteUV(nGridPosition);
			gameObject.tag = "Empty";
			new MessageGotOrUsedItem("Seed");
			Playtomic.Log.CustomMetric("Seeds Collected");
			PlayerPrefs.SetInt("Seeds Collected", PlayerPrefs.GetInt("Seeds Collected") + 1);
		}
	}
	
	public override void OnClick() {
		RaycastHit hit;
		
		if (Input.GetMouseButtonDown(0) && collider.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity)) {
			// Reacts only to a tile one step away, a grid index change of ±1 or ±20, the same
			// steps Follow.IsometricMovement takes.
			if (Movement.nGridPosition == nGridPosition + 20 ||
				Movement.nGridPosition == nGridPosition + 1 ||
				Movement.nGridPosition == nGridPosition - 1 ||
				Movement.nGridPosition == nGridPosition - 20) {
				switch (transform.tag) {
					case "Grass":
						print("Grass");
						break;
					case "GateLocked":
					case "Gate":
						// Gates return silently, while Grass and Tree only print their names.
						return;
					case "Tree":
						print("Tree");
						break;
				}	
			}
		}
	}
}
