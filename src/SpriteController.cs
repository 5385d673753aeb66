/*
 * Maps named sprite-sheet cells to UV coordinates once in Start, then uses them to create and
 * restyle the flat sprites for the player, the lawnmower and the grid objects. Awake looks up the
 * SpriteManager that every static method here uses, so CreateSprites and CreatePlayerSprites need
 * Awake to have run, and Start to have filled the UV tables. Created sprites go into Spawner's
 * per-cell tables, which the message handlers and color routines later index by grid position.
 * Draw layers come from the cell's row plus column times ten plus a per-kind layer, and resting
 * colors come from cColor offset by GameData.nNightMode.
 */
using UnityEngine;

public class SpriteController : MonoBehaviour
{
	/// <summary>
	/// CleanColor treats an entry below zero as an empty slot and sets each entry it processes to
	/// -1.
	/// </summary>
	static public int[] nColorCleanUp = new int[44];
	/// <summary>
	/// Indices 2 and 3 are the resting tints chosen by 2 + nNightMode, and indices 0 and 1 are the
	/// highlight tints chosen by 0 + nNightMode, so nNightMode is expected to be 0 or 1.
	/// </summary>
	static public Color[] cColor = new Color[] {new Color(0f,1f,1f,1f),new Color(.8f,.8f,.8f,1f),new Color(1f,1f,1f,1f),new Color(.05f,.05f,.05f,1f)};					// Possible Directional Colors
	static public Vector2[] vTreeUV = new Vector2[3];
	static public Vector2[] vBoulderUV = new Vector2[3];
	/// <summary>
	/// The first index selects the side (0 for FenceEast, 1 for FenceWest), and the second is a
	/// randomly chosen variant.
	/// </summary>
	static public Vector2[,] vFenceUV = new Vector2[2,2];
	/// <summary>
	/// Indexed by the direction that Functions.FacingToDirection returns, as are the other
	/// four-entry player and lawnmower tables.
	/// </summary>
	static public Vector2[] vPlayerUV = new Vector2[4];
	static public Vector2[] vLawnmowerUV = new Vector2[4];
	static public Vector2[] vPlayerLMUV = new Vector2[4];
	static public Vector2[] vPlayerPushUV = new Vector2[4];
	/// <summary>
	/// Indexed by a gate's BehaviorGrass.nDirection, so a locked gate can only use directions 0 or
	/// 1.
	/// </summary>
	static public Vector2[] vGateLockedUV = new Vector2[2];
	static public Vector2[] vGateDirUV = new Vector2[4];
	
	/// <summary>
	/// Assigned in Awake, and dereferenced without a check by every method that creates sprites or
	/// converts coordinates.
	/// </summary>
	static public SpriteManager SM;
	
	static public Vector2 vEmptyUV;						// Blank Tile
	static public Vector2 vGrassUV;						// Available Grass
	static public Vector2 vCutGrassUV;					// Cut Grass
	static public Vector2 vMudUV;						// Mud
	static public Vector2 vKeyUV;						// Key
	static public Vector2 vAxeUV;						// Axe
	static public Vector2 vSeedUV;						// New Sprout
	static public Vector2 vTallGrassUV;					// Tall Grass
	static public Vector2 vBabyGrassUV;					// Young Grass
	static public Vector2 vCutBabyGrassUV;				// Cut Young Grass
	
	public void Awake()
	{
		// The scene must contain an object named _SpriteManager; otherwise goObject is null and
		// the next line throws.
		GameObject goObject = GameObject.Find("_SpriteManager");
		SM = (SpriteManager)goObject.GetComponent("SpriteManager");
	}
	
	public void Start()
	{
		Messenger.instance.Listen("changeSpriteUV",this);
		Messenger.instance.Listen("emptySpriteUV",this);
		Messenger.instance.Listen("changeSpriteColorX",this);
		
		// Cells are 132 pixels apart along rows at y 260, 520 and 780, starting at x 4; the origin
		// cell serves as the blank tile.
		vEmptyUV = SM.PixelCoordToUVCoord(0,0);
		
		// Grass Sprites
		vTreeUV[0] = SM.PixelCoordToUVCoord(4,260);
		vTreeUV[1] = SM.PixelCoordToUVCoord(136,260);
		vTreeUV[2] = SM.PixelCoordToUVCoord(268,260);
		
		vGrassUV = SM.PixelCoordToUVCoord(400,260);
		vCutGrassUV = SM.PixelCoordToUVCoord(532,260);
		
		// Player Sprites
		vPlayerUV[0] = SM.PixelCoordToUVCoord(664,260);
		vPlayerUV[1] = SM.PixelCoordToUVCoord(796,260);
		vPlayerUV[2] = SM.PixelCoordToUVCoord(928,260);
		vPlayerUV[3] = SM.PixelCoordToUVCoord(1060,260);
		
		// Lawnmower Sprites
		vLawnmowerUV[0] = SM.PixelCoordToUVCoord(1192,260);
		vLawnmowerUV[1] = SM.PixelCoordToUVCoord(1324,260);
		vLawnmowerUV[2] = SM.PixelCoordToUVCoord(1456,260);
		vLawnmowerUV[3] = SM.PixelCoordToUVCoord(1588,260);
		
		// Player+Lawnmower Sprites
		vPlayerLMUV[0] = SM.PixelCoordToUVCoord(1720,260);
		vPlayerLMUV[1] = SM.PixelCoordToUVCoord(1852,260);
		// This table runs past the end of the 260 row, so after x 1852 it continues at x 4 on row
		// 520.
		vPlayerLMUV[2] = SM.PixelCoordToUVCoord(4,520);
		vPlayerLMUV[3] = SM.PixelCoordToUVCoord(136,520);
		
		// Player Pushing Sprites
		vPlayerPushUV[0] = SM.PixelCoordToUVCoord(268,520);
		vPlayerPushUV[1] = SM.PixelCoordToUVCoord(400,520);
		vPlayerPushUV[2] = SM.PixelCoordToUVCoord(532,520);
		vPlayerPushUV[3] = SM.PixelCoordToUVCoord(664,520);
		
		vBoulderUV[0] = SM.PixelCoordToUVCoord(796,520);
		vBoulderUV[1] = SM.PixelCoordToUVCoord(928,520);
		vBoulderUV[2] = SM.PixelCoordToUVCoord(1060,520);
		
		vMudUV = SM.PixelCoordToUVCoord(1192,520);
		
		// Fence
		vFenceUV[0,0] = SM.PixelCoordToUVCoord(1324,520);
		vFenceUV[0,1] = SM.PixelCoordToUVCoord(1456,520);
		vFenceUV[1,0] = SM.PixelCoordToUVCoord(1588,520);
		vFenceUV[1,1] = SM.PixelCoordToUVCoord(1720,520);
		
		// Gate
		vGateLockedUV[1] = SM.PixelCoordToUVCoord(1852,520);
		vGateLockedUV[0] = SM.PixelCoordToUVCoord(4,780);
		vGateDirUV[0] = SM.PixelCoordToUVCoord(136,780);
		vGateDirUV[1] = SM.PixelCoordToUVCoord(268,780);
		vGateDirUV[2] = SM.PixelCoordToUVCoord(400,780);
		vGateDirUV[3] = SM.PixelCoordToUVCoord(532,780);

		vKeyUV = SM.PixelCoordToUVCoord(664,780);
		vAxeUV = SM.PixelCoordToUVCoord(796,780);
		vSeedUV= SM.PixelCoordToUVCoord(928,780);
		
		vTallGrassUV = SM.PixelCoordToUVCoord(1060,780);
		vBabyGrassUV= SM.PixelCoordToUVCoord(1192,780);
		vCutBabyGrassUV = SM.PixelCoordToUVCoord(1324,780);
	}
	
	/// <summary>
	/// The first call creates both sprites at 128 by 256 pixels and sets bSpawned. Later calls only
	/// unhide the sprites stored in GameData, then every call recomputes their draw layers and
	/// textures.
	/// </summary>
	static public void CreatePlayerSprites()
	{
		Sprite spPlayer = null;
		
		if(GameData.bSpawned == false)
		{
			spPlayer = SM.AddSprite(GameData.goPlayerObject,1,1,0,0,128,256,false);
			spPlayer.lowerLeftUV = vPlayerUV[2];
			GameData.spPlayerSprite = spPlayer;
			spPlayer = SM.AddSprite(GameData.goLawnmowerObject,1,1,0,0,128,256,false);
			spPlayer.lowerLeftUV = vLawnmowerUV[1];
			GameData.spLawnmowerSprite = spPlayer;
		
			GameData.bSpawned = true;
		}
		else
		{
			GameData.spPlayerSprite.hidden = false;
			GameData.spLawnmowerSprite.hidden = false;
		}
		
		// Layer 9 puts the player just below pickups on the same diagonal. Example: with size 10
		// and position 23, (2+1+3+1)*10+9 = 79.
		GameData.spPlayerSprite.drawLayer = ((Movement.nGridPosition / GameData.nSize) + 1 + (Movement.nGridPosition % GameData.nSize + 1)) * 10 + 9;
		GameData.spLawnmowerSprite.drawLayer = ((Follow.nGridPosition / GameData.nSize) + 1 + (Follow.nGridPosition % GameData.nSize + 1)) * 10 + 9;
		SpriteController.HandlePlayerSprites(Movement.nFacingDirection);
	}
	
	/// <summary>
	/// Chooses the UV and layer from the object's tag, adds the sprite, applies the draw layer and
	/// resting tint, and stores the sprite in the matching Spawner table.
	/// </summary>
	static public void CreateSprites(GameObject goObject, int nGridPos)
	{
		if(goObject)
		{
			Sprite spObject = null;
			float width = 1;
			float height = 1;
			// Every tag handled below must set vUV, because the unboxing cast after the switch
			// needs a Vector2.
			object vUV = null;
			int TW = 128;
			int TH = 256;
			int layer = 0;
			int nDrawOffset = 0;
			int nRow = Functions.FindRow(nGridPos);
			int nCol = Functions.FindColumn(nGridPos);
			
			switch(goObject.tag)
			{
				case "CutGrass":
					vUV = vCutGrassUV;
					layer = 0;
					break;
				case "Grass":
					vUV = vGrassUV;
					layer = 5;
					break;
				case "Tree":
					// The integer Random.Range excludes its upper bound, so any of the three tree
					// variants can be chosen.
					vUV = vTreeUV[Random.Range(0,vTreeUV.Length)];
					layer = 5;
					break;
				case "Boulder":
					vUV = vBoulderUV[Random.Range(0,vBoulderUV.Length)];
					layer = 5;
					break;
				// Mud keeps layer 0, the same as cut grass.
				case "Mud":
					vUV = vMudUV;
					break;
				case "BabyGrass":
					vUV = vBabyGrassUV;
					layer = 5;
					break;
				case "FenceWest":
					// The offset is a whole row, so the fence sorts as if it stood one row further
					// on.
					vUV = vFenceUV[1,Random.Range(0,2)];
					layer = 3;
					nDrawOffset = GameData.nSize;
					break;
				case "FenceEast":
					vUV = vFenceUV[0,Random.Range(0,2)];
					layer = 4;
					nDrawOffset = 1;
					break;
				case "GateLocked":
					// Odd directions raise the layer to 2, so within a band a gate facing 1 or 3
					// sorts above one facing 0 or 2.
					vUV = vGateLockedUV[goObject.GetComponent<BehaviorGrass>().nDirection];
					layer = 1;
					if(goObject.GetComponent<BehaviorGrass>().nDirection % 2 == 1)
						layer ++;
					nDrawOffset = 1;
					break;
				case "Gate":
					vUV = vGateDirUV[goObject.GetComponent<BehaviorGrass>().nDirection];
					layer = 1;
					if(goObject.GetComponent<BehaviorGrass>().nDirection % 2 == 1)
						layer ++;
					nDrawOffset = 1;
					break;
				// Pickups use layer 10, one above the player's 9 on the same diagonal.
				case "Key":
					vUV = vKeyUV;
					layer = 10;
					break;
				case "TallGrass":
					vUV = vTallGrassUV;
					layer = 5;
					break;
				case "Seed":
					vUV = vSeedUV;
					layer = 10;
					break;
				case "Axe":
					vUV = vAxeUV;
					layer = 10;
					break;
			}
			
			// The sprite is one world unit square and samples a 128 by 256 pixel region of the
			// atlas.
			spObject = SM.AddSprite(goObject,width,height,0,0,TW,TH,false);
			spObject.lowerLeftUV = (Vector2)vUV;
			// Same diagonal ordering as the player, shifted by nDrawOffset. Fences use an offset
			// of nSize (a row) or 1 so they sort with a neighbouring cell. Example: size 10, position 23,
			// offset 1 gives (2+1+4+1)*10+layer = 80+layer.
			int drawLayer = ((nGridPos + nDrawOffset) / GameData.nSize + 1 + ((nGridPos + nDrawOffset) % GameData.nSize + 1)) * 10 + layer;
			spObject.drawLayer = drawLayer;
			spObject.SetColor(cColor[2 + GameData.nNightMode] );

			// Pickups are stored without a range check. Other objects are stored only when
			// nGridPos is in 0 to nSize squared minus 1 (0 to 99 for size 10) and are otherwise
			// left untracked.
			if(goObject.tag == "Key" || goObject.tag == "Seed" || goObject.tag == "Axe")
				Spawner.tObjectSprites[nGridPos] = spObject;
			else if(nGridPos >=0 && nGridPos < Mathf.Pow(GameData.nSize,2))
				Spawner.tInstanceSprites[nGridPos] = spObject;
		}
		else
			print("Null");
	}
	
	/// <summary>
	/// Hides the pickup sprite at the cell after moving it to the given UV and layer 0, then
	/// unhides the ground sprite, which must exist because it is not null-checked.
	/// </summary>
	public void _EmptySpriteUV(MessageEmptySpriteUV msg)
	{
		if(Spawner.tObjectSprites[msg.nGridPosition] != null)
		{
			Spawner.tObjectSprites[msg.nGridPosition].lowerLeftUV = msg.vVector2;
			Spawner.tObjectSprites[msg.nGridPosition].drawLayer = 0;
			Spawner.tObjectSprites[msg.nGridPosition].hidden = true;
		}
		Spawner.tInstanceSprites[msg.nGridPosition].hidden = false;
	}
	
	/// <summary>
	/// Updates the ground sprite's texture and layer together with the cell's grid type and its
	/// instance object's tag. A cell with no sprite is left entirely unchanged, including its grid
	/// data.
	/// </summary>
	public void _ChangeSpriteUV(MessageChangeSpriteUV msg)
	{
		if(Spawner.tInstanceSprites[msg.nGridPosition] != null)
		{
			Spawner.tInstanceSprites[msg.nGridPosition].lowerLeftUV = msg.vVector2;
			Spawner.tInstanceSprites[msg.nGridPosition].drawLayer = msg.nDrawLayer;
			GameData.nGrid[msg.nGridPosition] = msg.nGridType;
			Spawner.tInstance[msg.nGridPosition].tag = msg.sTag;
		}
	}
	
	/// <summary>
	/// Values below 8 always get cyan, values of 20 or more get a fixed mid grey, and values in
	/// between use the night-mode highlight. Example: 10 with nNightMode 1 gives cColor[1]. The
	/// chosen tint is applied to both the ground sprite and the pickup sprite.
	/// </summary>
	public void _ChangeSpriteColor(MessageChangeSpriteColor msg)
	{
		Sprite spObject = null;
		Color cTempColor = cColor[0 + GameData.nNightMode];

		if(msg.nDirectionalValue < 8)
			cTempColor = cColor[0];
		if(msg.nDirectionalValue >= 20)
			cTempColor = new Color(.4f,.4f,.4f,1);
			
		spObject = Spawner.tInstanceSprites[msg.nGridPosition];
		if(spObject != null)
			spObject.SetColor(cTempColor);
		
		spObject = Spawner.tObjectSprites[msg.nGridPosition];
		
		if(spObject != null)
			spObject.SetColor(cTempColor);
	}
	
	/// <summary>
	/// Resets only the listed ground sprites but every pickup sprite to the resting tint.
	/// </summary>
	static public void CleanColor()
	{
		for(int p=0; p<nColorCleanUp.Length; p++)
		{
			if(nColorCleanUp[p] >= 0)
			{
				Sprite aSprite = Spawner.tInstanceSprites[nColorCleanUp[p]];
				if(aSprite != null)
					aSprite.SetColor(cColor[2 + GameData.nNightMode]);
				nColorCleanUp[p] = -1;
			}
		}
		
		for(int i=0; i<Spawner.tObjectSprites.Length; i++)
		{
			Sprite objSprite = Spawner.tObjectSprites[i];
			if(objSprite != null)
				objSprite.SetColor(cColor[2 + GameData.nNightMode]);
		}
	}
	
	/// <summary>
	/// There are three cases. While pushing, the mower is hidden and the player shows the push
	/// pose. When player and mower are apart, both are shown with their own facings. When they
	/// share a cell and position, one combined rider sprite is shown.
	/// </summary>
	static public void HandlePlayerSprites(int nFacing)
	{
		int nDirection = Functions.FacingToDirection(nFacing);
		
		if(Movement.bMoveMower)
		{
			GameData.spLawnmowerSprite.hidden = true;
			GameData.spPlayerSprite.lowerLeftUV = vPlayerPushUV[nDirection];
		}
		else
		{
			// The two are treated as apart if either their transforms or their grid positions
			// differ.
			if(GameData.goPlayerObject.transform.position != GameData.goLawnmowerObject.transform.position ||
				Movement.nGridPosition != Follow.nGridPosition)
			{
				GameData.spLawnmowerSprite.hidden = false;
				GameData.spLawnmowerSprite.lowerLeftUV = vLawnmowerUV[Functions.FacingToDirection(Follow.nFacingDirection)];
				GameData.spPlayerSprite.lowerLeftUV = vPlayerUV[nDirection];
			}
			else
			{
				GameData.spLawnmowerSprite.hidden = true;
				// The mower's facing is kept equal to the player's, so it faces that way when they
				// separate.
				Follow.nFacingDirection = nFacing;
				GameData.spLawnmowerSprite.lowerLeftUV = vLawnmowerUV[nDirection];
				GameData.spPlayerSprite.lowerLeftUV = vPlayerLMUV[nDirection];
			}
		}
	}
	
	/// <summary>
	/// Resets the resting tint over the level's rows and columns, then reapplies the highlight
	/// around the player.
	/// </summary>
	static public void RefreshAllSpriteColor()
	{
		int nIndex = 0;
		Sprite spIndex = null;

		for(int i=0; i < Spawner.nMaxRows; i++)
		{
			// nMaxColumns is the level's column count; the index is row*nSize+p.
			for(int p=0; p < Spawner.nMaxColumns; p ++)
			{
				// Example: row 2, column 3 and nSize 10 give index 23.
				nIndex = (i*GameData.nSize) + p;
				spIndex = Spawner.tInstanceSprites[nIndex];
				if(spIndex != null)
					spIndex.SetColor(cColor[2 + GameData.nNightMode]);
			}
		}
		
		ProcessAdjacentSpriteColor();
	}
	
	static public void ProcessAdjacentSpriteColor()
	{
		// This runs first so that nAdjacentGrid matches the current nGridPosition.
		Movement.GetAdjacentGrid();
		// The player's own cell uses directional value 0, and each adjacent cell uses its array
		// index; negative entries are skipped.
		new MessageChangeSpriteColor(Movement.nGridPosition,0);
		for(int i=0; i < Movement.nAdjacentGrid.Length; i++)
		{
			if(Movement.nAdjacentGrid[i] >=0)
				new MessageChangeSpriteColor(Movement.nAdjacentGrid[i],i);
		}
	}
}
