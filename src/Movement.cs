/*
 * Moves the player one grid step at a time on an isometric board held in GameData.nGrid, driven by
 * key presses, swipe messages and UI action messages. Key presses are queued in nMovePath and
 * checked against the board edges by BufferMovement. They are then handed to MovementControl,
 * which checks the cell between the two tiles and the target tile. MovementGoodToGo then updates
 * nGridPosition, the transform and the draw depth, and announces the move. Action buttons, the
 * spacebar and gate clicks chop trees, plant seeds, open gates, and attach or release the
 * lawnmower whose tile is Follow.nGridPosition. Position, facing, mower state and the
 * adjacent-cell table are static, so every instance and other classes share them.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class Movement : MonoBehaviour
{
	/// <summary>
	/// Copied from GameData.nSize when the component is created; the methods here read
	/// GameData.nSize directly, not this copy.
	/// </summary>
	public int nSize = GameData.nSize;
	[System.NonSerialized]
	public static bool bHasMoved = false;
	[System.NonSerialized]
	public static bool bMoveMower = false;
	public bool bHaveAxe = true;
	public Camera goCamera;
	[System.NonSerialized]
	public static int nGridPosition;
	[System.NonSerialized]
	public static Array nMovePath = new Array();
	[System.NonSerialized]
	public static int nFacingDirection = 1;
	[System.NonSerialized]
	public static bool bMoving = false;
	[System.NonSerialized]
	public static GameObject goPlayerObject = GameData.goPlayerObject;
	[System.NonSerialized]
	public static int[] nAdjacentGrid = new int[44];

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// Registers for three message names, each paired with an underscore-prefixed handler
		// method below.
		Messenger.instance.Listen("clickOpenGate", this);
		Messenger.instance.Listen("swipeMovement", this);
		Messenger.instance.Listen("doAction", this);
	}

	public virtual void Update()
	{
		DetectKeyInputs();
	}

	public virtual void DetectKeyInputs()
	{
		// Input is taken only in game state 11, with time running at normal speed, after the
		// tutorial and once spawning has finished.
		if (GameData.nGameState == 11 && Time.timeScale == 1 && GameData.bTutorialDone && Spawner.bSpawningCompleted)
		{
			// The else-if chain queues at most one direction per frame, with Right taking priority
			// if several keys go down together; the queued numbers index
			// GameData.nDirectionalValue.
			if (Input.GetButtonDown("Right"))
			{
				nMovePath.Add(1);
			}
			else if (Input.GetButtonDown("Left"))
			{
				nMovePath.Add(3);
			}
			else if (Input.GetButtonDown("Up"))
			{
				nMovePath.Add(0);
			}
			else if (Input.GetButtonDown("Down"))
			{
				nMovePath.Add(2);
			}
			// Runs on every qualifying frame, so at most one buffered step is taken per frame.
			BufferMovement();
			
			// The spacebar action is skipped while exactly two touches are active.
			if (Input.GetButtonDown("Space") && Input.touchCount != 2)
			{
				DoSpacebar();
			}
		}
	}

	/// <summary>
	/// Turns the head of nMovePath into a grid offset, keeps it only if the step stays on the board
	/// and the target cell is not -9, then always calls MovementControl and drops the entry.
	/// </summary>
	public virtual void BufferMovement()
	{
		if (nMovePath.length > 0)
		{
			// Stays 0 when no branch matches; MovementControl ignores 0, so a blocked key press is
			// discarded rather than retried.
			int nDirection = 0;
			// Right must keep the column below nSize and left must keep it at or above 0, so a
			// step cannot wrap onto another row; up needs a row index of at least 2, and down
			// needs the target index below nSize squared.
			if (GameData.nDirectionalValue[(int)nMovePath[0]] == GameData.nDirectionalValue[1] && nGridPosition % GameData.nSize + GameData.nDirectionalValue[1] < GameData.nSize && GameData.nGrid[nGridPosition + GameData.nDirectionalValue[1]] != -9)
			{
				nDirection = GameData.nDirectionalValue[1];
			}
			else if (GameData.nDirectionalValue[(int)nMovePath[0]] == GameData.nDirectionalValue[3] && nGridPosition % GameData.nSize + GameData.nDirectionalValue[3] >= 0 && GameData.nGrid[nGridPosition + GameData.nDirectionalValue[3]] != -9)
			{
				nDirection = GameData.nDirectionalValue[3];
			}
			else if (GameData.nDirectionalValue[(int)nMovePath[0]] == GameData.nDirectionalValue[0] && nGridPosition / GameData.nSize - 2 >= 0 && GameData.nGrid[nGridPosition + GameData.nDirectionalValue[0]] != -9)
			{
				nDirection = GameData.nDirectionalValue[0];
			}
			else if (GameData.nDirectionalValue[(int)nMovePath[0]] == GameData.nDirectionalValue[2] && !(nGridPosition + GameData.nDirectionalValue[2] >= Mathf.Pow(GameData.nSize, 2)) && GameData.nGrid[nGridPosition + GameData.nDirectionalValue[2]] != -9)
			{
				nDirection = GameData.nDirectionalValue[2];
			}

			MovementControl(nDirection);
			nMovePath.Shift();
		}
	}

	/// <summary>
	/// The swipe value goes straight to MovementControl, skipping the queue, the edge checks and
	/// the tutorial and spawning conditions applied to key presses.
	/// </summary>
	public virtual void _SwipeMovement(MessageSwipeMovement msg)
	{
		// 0 == Top, 1 == Right, 2 == Down, 3 == Left
		MovementControl(msg.nDirectionalValue);
	}

	/// <summary>
	/// When the state checks pass, the player is turned and the sprite updated; the step itself
	/// happens only when the cell halfway along nMove is -9 and the target tile is 0 or more.
	/// </summary>
	public virtual void MovementControl(int nMove)
	{
		//Move Player
		if (GameData.nGameState == 11 && Time.timeScale > 0 && GameData.nLevelComplete == -1 && nMove != 0)
		{
			// face player in move direction			
			TurnMe(nMove);

			// nMove / 2 is the cell between the current and target tile; -9 lets the step
			// continue, -4 or -5 raises a gate message, and any other value blocks the step
			// silently.
			if (GameData.nGrid[nGridPosition + (nMove / 2)] == -9)
			{
				if (GameData.nGrid[nGridPosition + nMove] >= 0)
				{
					// With the mower attached, tiles of 3 block the step and the mower is sent the
					// same offset; on foot, tiles of 2 block it instead.
					if (bMoveMower)
					{
						//Mower + Grass
						if (GameData.nGrid[nGridPosition + nMove] != 3)
						{
							MovementGoodToGo(nMove);
							new MessageMoveMower(nMove);
						}
					}
					else
					{
						if (GameData.nGrid[nGridPosition + nMove] != 2)
						{
							MovementGoodToGo(nMove);
						}
					}
				}
			}
			else if (GameData.nGrid[nGridPosition + (nMove / 2)] == -4 || GameData.nGrid[nGridPosition + (nMove / 2)] == -5)
			{
				// The gate is not opened here; the message carries the full offset, and
				// _ClickOpenGate halves it to find the gate cell.
				new MessageClickOpenGate(nMove);
			}

			//Change Player Direction Facing 
			SpriteController.HandlePlayerSprites(nMove);
		}
		// Cleared whether or not a step happened.
		bMoving = false;
	}

	/// <summary>
	/// Stores the grid offset rather than a 0 to 3 index, so chopping and spacebar checks can add
	/// it to nGridPosition.
	/// </summary>
	public virtual void TurnMe(int nDir)
	{
		if (nDir != nFacingDirection)
		{
			nFacingDirection = nDir;
		}
	}

	/// <summary>
	/// Performs an already validated step. It moves nGridPosition by nDir and the transform by
	/// nIsoGridSize times a screen step, then sets the draw depth, notifies listeners, refreshes
	/// tile colours, updates the mower button and counts the step.
	/// </summary>
	public virtual void MovementGoodToGo(int nDir)
	{
		int nMagnitude = GameData.nIsoGridSize;
		
		int nVertical = 0;
		int nHorizontal = 0;
		//Set Horizontal and Vertical Transforms
		float fHorz = 0;
		float fVert = 0;
		
		// Each grid direction maps to a diagonal screen step two units across and one unit up or
		// down: up goes right and up, right goes right and down, down goes left and down, left
		// goes left and up; an unmatched nDir leaves both at 0.
		if(nDir == GameData.nDirectionalValue[0])
		{
			nHorizontal = 2;
			nVertical = 1;
		}
		else if (nDir == GameData.nDirectionalValue[1])
		{
			nHorizontal = 2;
			nVertical = -1;
		}
		else if (nDir == GameData.nDirectionalValue[2])
		{
			nHorizontal = -2;
			nVertical = -1;
		}
		else if (nDir == GameData.nDirectionalValue[3])
		{
			nHorizontal = -2;
			nVertical = 1;
		}
		//Move player Grid reference
		nGridPosition += nDir;
		
		//Move GameObject
		fHorz = transform.position.x + (nMagnitude * nHorizontal);
	    // x and y are written in two separate assignments, and the second reads the x already
	    // updated.
	    transform.position = new Vector3(fHorz, transform.position.y, transform.position.z);
		fVert = transform.position.y + (nMagnitude * nVertical);
	    transform.position = new Vector3(transform.position.x, fVert, transform.position.z);
		//set draw depth
		int nDepth = (nGridPosition / GameData.nSize + 1 + (nGridPosition % GameData.nSize + 1)) * 10 + 9;
		GameData.spPlayerSprite.drawLayer = nDepth;
		
		bHasMoved = true;
		
		// These messages go out after nGridPosition and the transform are updated, so listeners
		// receive the new tile and world position.
		new MessagePlayerMoved(nGridPosition);
		new MessageCutGrass(nGridPosition);
		new MessageCenterCameraOnPlayer(transform.position);

		// Old highlight colours are cleared before the adjacent ones are recalculated.
		SpriteController.CleanColor();
		SpriteController.ProcessAdjacentSpriteColor();

		SpriteController.SM.SortDrawingOrder();

		// Recomputed after the step because the button state depends on whether the player now
		// shares the mower's tile.
		LawnmowerUIButton();

		//TELEMETRY CODE
		Playtomic.Log.CustomMetric("Steps Taken");
        // Keeps a running step total in PlayerPrefs alongside the telemetry metric; GetInt returns
        // 0 before the key exists.
        PlayerPrefs.SetInt("Steps Taken", PlayerPrefs.GetInt("Steps Taken")+1);
	}		
	
	/// <summary>
	/// Sets the mower button to state 2 while the mower is attached, to state 1 and enabled when
	/// the player stands on the mower's tile, and otherwise to state 0 and disabled.
	/// </summary>
	public static void LawnmowerUIButton()
	{

		if (bMoveMower == true)
		{
			GUIController.lawnmowerButton.disabled = false;
			GUIController.lawnmowerButton.state = 2;
		}
		//detach lawnmower with player close to lawnmower location
		else if ( Follow.nGridPosition == nGridPosition)
		{
			GUIController.lawnmowerButton.disabled = false;
			GUIController.lawnmowerButton.state = 1;
		}
		//lawnmower is not nessecary or no avaliable
		else
		{
			GUIController.lawnmowerButton.state = 0;
			GUIController.lawnmowerButton.disabled = true;
		}
	}

	/// <summary>
	/// Acts only when the player stands on Follow.nGridPosition; bForceRelease detaches even when
	/// the mower is not attached, and attaching also sends MessageCutGrass for the current tile.
	/// </summary>
	public virtual void _AttachLawnMower(MessageAttachLawnmower msg)
	{
		//if player is on same tile as lawn mower attach and remove the mower!
		if (Follow.nGridPosition == nGridPosition)
		{
			//Attach or release lawnmower (bMoveMower)
			if (bMoveMower || msg.bForceRelease)
			{
				bMoveMower = false;
				SpriteController.HandlePlayerSprites(nFacingDirection);
				GUIController.lawnmowerButton.state = 1;
			}
			else
			{
				bMoveMower = true;
				new MessageCutGrass(nGridPosition);
				SpriteController.HandlePlayerSprites(nFacingDirection);
				GUIController.lawnmowerButton.state = 2;
			}
		}
	}

	public virtual void _DoAction(MessageDoAction msg)
	{
		DoAction(msg.nAction);
	}

	//Handle UI buttons
	public virtual void DoAction(int nAction)
	{
		// Action 0 toggles the mower, 1 plants a seed and 2 chops a tree; the faced tile is one
		// move offset ahead, since nFacingDirection holds the last offset.
		int nCheckGrid = nGridPosition + nFacingDirection;
		//Lawnmower Button Clicked
		if (nAction == 0 && Follow.nGridPosition == nGridPosition)
		{			
			if (bMoveMower)
			{
				bMoveMower = false;
				SpriteController.HandlePlayerSprites(nFacingDirection);
				GUIController.lawnmowerButton.state = 1;
			}
			else
			{
				bMoveMower = true;
				new MessageCutGrass(nGridPosition);
				SpriteController.HandlePlayerSprites(nFacingDirection);
				GUIController.lawnmowerButton.state = 2;
			}

			// Sent after the toggle, with bForceRelease false.
			new MessageAttachLawnmower(false);
		}

		//Plant Seeds Button Clicked
		else if (nAction == 1 && GameData.nGrid[nGridPosition] == 3 && GameData.nSeeds > 0)
		{
			GameData.nSeeds -= 1;							//keep track of curretn inventory of seeds left
			GameData.nGrid[nGridPosition] = 0;				//tell GameData that there is now a tree on the players grid location 
			new MessagePlantSeed(nGridPosition);					//message SpawnController to spawn tree at player location
			//TELEMETRY CODE
			Playtomic.Log.CustomMetric("Seeds Planted");
        	PlayerPrefs.SetInt("Seeds Planted", PlayerPrefs.GetInt("Seeds Planted")+1);
		}
		//Chop Tree Button Clicked
		if (nAction == 2 && GameData.bAxe && nCheckGrid < GameData.nGrid.Length && nCheckGrid >= 0 && GameData.nGrid[nCheckGrid] == -1 && Spawner.tInstance[nCheckGrid].tag == "Tree")
		{ 
			// Chopping is requested as sprite UV 0 on the faced cell; it needs GameData.bAxe, a
			// faced index inside the grid, a tile value of -1 and an instance tagged Tree.
			new MessageChangeSpriteUV(nCheckGrid, 0);
			//TELEMETRY CODE
			Playtomic.Log.CustomMetric("Trees Chopped");
        	PlayerPrefs.SetInt("Trees Chopped", PlayerPrefs.GetInt("Trees Chopped")+1);
		}

	}

	/// <summary>
	/// Chooses one action by priority: chop when the faced tile is in range and holds -1, otherwise
	/// plant on a tile of 3 with seeds left, otherwise toggle the mower when standing on it.
	/// </summary>
	public virtual void DoSpacebar()
	{
		int nCheckGrid = nGridPosition + nFacingDirection;
		if (GameData.bAxe && nCheckGrid < GameData.nGrid.Length && nCheckGrid >= 0 && GameData.nGrid[nCheckGrid] == -1)
		{ 
			// A faced -1 tile that is not tagged Tree still takes this branch, so the plant and
			// mower branches are skipped for that press.
			if(Spawner.tInstance[nCheckGrid].tag == "Tree")
			{
				new MessageChangeSpriteUV(nCheckGrid, 0);
				//TELEMETRY CODE
				Playtomic.Log.CustomMetric("Trees Chopped");
        		PlayerPrefs.SetInt("Trees Chopped", PlayerPrefs.GetInt("Trees Chopped")+1);
			}
		}
		else if (GameData.nGrid[nGridPosition] == 3 && GameData.nSeeds > 0) 
		{
			GameData.nSeeds -= 1;							//keep track of curretn inventory of seeds left
			GameData.nGrid[nGridPosition] = 0;				//tell GameData that there is now a tree on the players grid location 
			new MessagePlantSeed(nGridPosition);						//message SpawnController to spawn tree at player location
			
			//TELEMETRY CODE
			Playtomic.Log.CustomMetric("Seeds Planted");
        	PlayerPrefs.SetInt("Seeds Planted", PlayerPrefs.GetInt("Seeds Planted")+1);
		}
		else if (Follow.nGridPosition == nGridPosition)
		{
			//Attach or release lawnmower (bMoveMower)
			if (bMoveMower)
			{
				bMoveMower = false;
				SpriteController.HandlePlayerSprites(nFacingDirection);
				GUIController.lawnmowerButton.state = 1;
			}
			else
			{
				bMoveMower = true;
				new MessageCutGrass(nGridPosition);
				SpriteController.HandlePlayerSprites(nFacingDirection);
				GUIController.lawnmowerButton.state = 2;
			}
			new MessageAttachLawnmower(false);
		}

	}
		
	public virtual void _ClickOpenGate(MessageClickOpenGate msg)
	{
		// The gate cell lies halfway along the message offset; -5 and -4 are the two gate kinds
		// handled, and any other value falls through to the combined action.
		if(GameData.nGrid[nGridPosition + (msg.nDirectionVector / 2)] == -5)
		{
			int nFacing = Functions.FacingToDirection(msg.nDirectionVector);
			int nTileFacing = ((BehaviorGrass) Spawner.tInstance[nGridPosition + (msg.nDirectionVector / 2)].GetComponent(typeof(BehaviorGrass))).nDirection;
			// The tile must face the opposite way, (nFacing + 2) % 4: facing 1 needs a tile
			// direction of 3, and facing 2 needs 0.
			if(nTileFacing == ((nFacing + 2) % 4))
			{
				// Opening is requested through MessageChangeSpriteUV with -9, the value
				// MovementControl treats as passable between tiles.
				new MessageChangeSpriteUV(nGridPosition + (msg.nDirectionVector / 2), -9);
				new MessagePlaySound("Gate");
				//TELEMETRY CODE
				Playtomic.Log.CustomMetric("Gates Opened");
        		PlayerPrefs.SetInt("Gates Opened", PlayerPrefs.GetInt("Gates Opened")+1);
			}
		}
		else if (GameData.nGrid[nGridPosition + (msg.nDirectionVector / 2)] == -4)
		{
			// Without a key nothing happens and no message is sent; with one, a single key is used
			// up.
			if(GameData.nKeys > 0)
			{
				new MessageChangeSpriteUV(nGridPosition + (msg.nDirectionVector / 2), -9);
				GameData.nKeys--;
				new MessageGotOrUsedItem("Key");
				new MessagePlaySound("LockedGateSwing");
				//TELEMETRY CODE
				Playtomic.Log.CustomMetric("Gates Opened");
        		PlayerPrefs.SetInt("Gates Opened", PlayerPrefs.GetInt("Gates Opened")+1);
			}
		}
		else if (Input.touchCount != 2)
		{
			// Tries chop, then the mower toggle, then planting; each call checks its own
			// conditions, so every action whose conditions hold runs.
			new MessageZoomCamera();
			DoAction(2);
			DoAction(0);
			DoAction(1);
		}
	}

	//Given GameData grid location return adjacient grid indexes for various lighting conditions
	public static void GetAdjacentGrid()
	{
		//Unhighlight old tiles
		for (int i=0; i < nAdjacentGrid.Length; i++)
		{
			//keep track of those indexes
			nAdjacentGrid[i] = -1;
		}
		
		// Direct neighbours go in slots 0-3 in direction order, and the cell halfway to each goes
		// in slots 4-7 only when it is not -9; a neighbour that fails its edge test leaves both
		// slots at -1.
		if(nGridPosition + GameData.nDirectionalValue[0] >= 0)
		{
			//add new adjcacient tiles
			nAdjacentGrid[0] = nGridPosition + GameData.nDirectionalValue[0];
			if(GameData.nGrid[nGridPosition + (GameData.nDirectionalValue[0] / 2)] != -9)
				nAdjacentGrid[4] = nGridPosition + (GameData.nDirectionalValue[0] / 2);
		}

		// Right needs a column of at most nSize - 3 and left a column of at least 2, while up only
		// checks for a non-negative index and down for one below nSize squared.
		if(nGridPosition % GameData.nSize <= GameData.nSize - 3)
		{
            //add new adjcacient tiles
            nAdjacentGrid[1] = nGridPosition + GameData.nDirectionalValue[1];
            if (GameData.nGrid[nGridPosition + (GameData.nDirectionalValue[1] / 2)] != -9)
                nAdjacentGrid[5] = nGridPosition + (GameData.nDirectionalValue[1] / 2);
		}
		
		if(!(nGridPosition + GameData.nDirectionalValue[2] >= GameData.nSize * GameData.nSize))
		{
		    //add new adjcacient tiles
		    nAdjacentGrid[2] = nGridPosition + GameData.nDirectionalValue[2];
		    if(GameData.nGrid[nGridPosition + (GameData.nDirectionalValue[2] / 2)] != -9)
				nAdjacentGrid[6] = nGridPosition + (GameData.nDirectionalValue[2] / 2);
		}
		
		if(nGridPosition % GameData.nSize >= 2)
		{
			//add new adjcacient tiles
		    nAdjacentGrid[3] = nGridPosition + GameData.nDirectionalValue[3];
		    if(GameData.nGrid[nGridPosition + (GameData.nDirectionalValue[3] / 2)] != -9)
				nAdjacentGrid[7] = nGridPosition + (GameData.nDirectionalValue[3] / 2);
		}
		
		//Night Mode 
		if (GameData.nNightMode != 0)
		{
			//Fill diagonal and *attached* third layer portions of iterated match array  ((Top-Left))
		    if((nGridPosition + GameData.nDirectionalValue[3]) % GameData.nSize >= 2)
		    {
		        //add new adjcacient tiles
		        nAdjacentGrid[8] = nGridPosition + GameData.nDirectionalValue[0] + GameData.nDirectionalValue[3];
				
		        //check for middle-tile adjacent to 3rd layer
				int nIndex = nGridPosition + GameData.nDirectionalValue[3] + GameData.nDirectionalValue[0] / 2;
		        // Night mode adds the four diagonals in slots 8-11 and the in-between cells beside
		        // them in slots 12-19; those are kept only when inside the grid and not -9.
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            if(GameData.nGrid[nIndex] != -9)
		                nAdjacentGrid[19] = nIndex;
		        }
				
		        //check for end-tile
		        nIndex = nGridPosition + GameData.nDirectionalValue[0] + GameData.nDirectionalValue[3] / 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            if(GameData.nGrid[nIndex] != -9)
		                nAdjacentGrid[12] = nIndex;
		        }
		    }     
		    
		    //Fill diagonal and *attached* third layer portions of iterated match array   ((Top-Right))
		    if((nGridPosition + GameData.nDirectionalValue[1]) % GameData.nSize >= 2)
		    {
		        //add new adjcacient tiles
		        nAdjacentGrid[9] = nGridPosition + GameData.nDirectionalValue[0] + GameData.nDirectionalValue[1];
				
		        //check for middle-tile adjacent to 3rd layer
				int nIndex = nGridPosition + GameData.nDirectionalValue[0] + GameData.nDirectionalValue[1] / 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            if(GameData.nGrid[nIndex] != -9)
		                nAdjacentGrid[13] = nIndex;
		        }
				
		        //check for end-tile
		        nIndex = nGridPosition + GameData.nDirectionalValue[1] + GameData.nDirectionalValue[0] / 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            if(GameData.nGrid[nIndex] != -9)
		                nAdjacentGrid[14] = nIndex;
		        }
		    }
			
		    //Fill diagonal and *attached* third layer portions of iterated match array   ((Bot-Right))
		    if((nGridPosition + GameData.nDirectionalValue[2]) % GameData.nSize <= GameData.nSize - 3)
		    {
		        //add new adjcacient tiles
		        nAdjacentGrid[10] = nGridPosition + GameData.nDirectionalValue[1] + GameData.nDirectionalValue[2];
		        
		        //check for middle-tile adjacent to 3rd layer
				int nIndex = nGridPosition + GameData.nDirectionalValue[1] + GameData.nDirectionalValue[2] / 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            if(GameData.nGrid[nIndex] != -9)
		                nAdjacentGrid[15] = nIndex;
		        }
				
		        //check for end-tile
		        nIndex = nGridPosition + GameData.nDirectionalValue[2] + GameData.nDirectionalValue[1] / 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            if(GameData.nGrid[nIndex] != -9)
		                nAdjacentGrid[16] = nIndex;
		        }
		    }
		    //Fill diagonal and *attached* third layer portions of iterated match array    ((Bottom-Left))
		    if((nGridPosition + GameData.nDirectionalValue[2]) % GameData.nSize >= 2)
		    {
		        //add new adjcacient tiles
		        nAdjacentGrid[11] = nGridPosition + GameData.nDirectionalValue[2] + GameData.nDirectionalValue[3];
				
		        //check for middle-tile adjacent to 3rd layer
				int nIndex = nGridPosition + GameData.nDirectionalValue[2] + GameData.nDirectionalValue[3] / 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            if(GameData.nGrid[nIndex] != -9)
		                nAdjacentGrid[17] = nIndex;
		        }
				
		        //check for end-tile
		        nIndex = nGridPosition + GameData.nDirectionalValue[3] + GameData.nDirectionalValue[2] / 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            if(GameData.nGrid[nIndex] != -9)
		                nAdjacentGrid[18] = nIndex;
		        }
		    }
		    
			//TORCHLIGHT
		    if(GameData.bTorch)
		    {
				// to complete the iterated match array "nAdjacentGrid" we check the outer indexes of the
				// GameData.nGrid to see if they are valid and then we assign them the slots
				// of the extra diagonal indicies, the third layer, and the ends between layers.
				int nIndex = nGridPosition + GameData.nDirectionalValue[0] * 2 + GameData.nDirectionalValue[3];
		        // With the torch, slots 20-31 hold cells two steps out in each direction and the
		        // cells beside them, and slots 32-43 hold cells one and a half steps out; only the
		        // array range is checked, not the column or -9.
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[20] = nIndex;
		        }
		        
				nIndex = nGridPosition + GameData.nDirectionalValue[0] * 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[21] = nIndex;
		        }
		        
				nIndex = nGridPosition + GameData.nDirectionalValue[0] * 2 + GameData.nDirectionalValue[1];
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[22] = nIndex;
		        }
		        
		        nIndex = nGridPosition + GameData.nDirectionalValue[1] * 2 + GameData.nDirectionalValue[0];
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[23] = nIndex;
		        }
		        
		        nIndex = nGridPosition + GameData.nDirectionalValue[1] * 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[24] = nIndex;
		        }
		        
		        nIndex = nGridPosition + GameData.nDirectionalValue[1] * 2 + GameData.nDirectionalValue[2];
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[25] = nIndex;
		        }
		        
		        nIndex = nGridPosition + GameData.nDirectionalValue[2] * 2 + GameData.nDirectionalValue[1];
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[26] = nIndex;
		        }
		        
		        nIndex = nGridPosition + GameData.nDirectionalValue[2] * 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[27] = nIndex;
		        }
		        
		        nIndex = nGridPosition + GameData.nDirectionalValue[2] * 2 + GameData.nDirectionalValue[3];
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[28] = nIndex;
		        }
		        
		        nIndex = nGridPosition + GameData.nDirectionalValue[3] * 2 + GameData.nDirectionalValue[2];
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[29] = nIndex;
		        }
		        
		        nIndex = nGridPosition + GameData.nDirectionalValue[3] * 2;
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[30] = nIndex;
		        }
		        
		        nIndex = nGridPosition + GameData.nDirectionalValue[3] * 2 + GameData.nDirectionalValue[0];
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[31] = nIndex;
		        }
		        
		        // The 1.5f product makes the sum a float, and the cast truncates the whole sum
		        // toward zero.
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[0] * 1.5f + GameData.nDirectionalValue[3]);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[32] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[0] * 1.5f);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[33] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[0] * 1.5f + GameData.nDirectionalValue[1]);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[34] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[1] * 1.5f + GameData.nDirectionalValue[0]);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[35] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[1] * 1.5f);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[36] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[1] * 1.5f + GameData.nDirectionalValue[2]);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[37] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[2] * 1.5f + GameData.nDirectionalValue[1]);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[38] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[2] * 1.5f);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[39] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[2] * 1.5f + GameData.nDirectionalValue[3]);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[40] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[3] * 1.5f + GameData.nDirectionalValue[2]);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[41] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[3] * 1.5f);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[42] = nIndex;
		        }
		        
		        nIndex = (int)(nGridPosition + GameData.nDirectionalValue[3] * 1.5f + GameData.nDirectionalValue[0]);
		        if(nIndex >= 0 && nIndex < GameData.nGrid.Length)
		        {
		            nAdjacentGrid[43] = nIndex;
		        }
		    }
		}
		
		//Highlight new tiles
		for (int i=0; i < nAdjacentGrid.Length; i++)
		{
			//prepare the highlighted tiles for clean up in the next call
			SpriteController.nColorCleanUp[i] = nAdjacentGrid[i];
		}
	}

	public virtual void Main()
	{
	}
}
