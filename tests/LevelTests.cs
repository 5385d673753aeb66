/*
 * Plays the three built-in levels through scripted keys, taps and touches, then checks the grid
 * codes, counters, sprites, sounds and saved statistics that the game keeps in static classes. A
 * bare Sounds() call drains the sound log, so the next assertion sees only the sounds of the input
 * that follows it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
	static AudioSource MowerSound { get { return Scene<AudioController>("_Audio").audioSource; } }

	[Fact]
	public void EachLevelSpawnsWithThePlayerAndMowerOnTheirStartTiles()
	{
		int[] nGrass = { 12, 9, 11 };
		for (int nLevel = 1; nLevel <= 3; nLevel++)
		{
			// Start() restarts the game before each level button is tapped; 12, 9 and 11 are the
			// grass counts of levels one to three.
			Start();
			Run("tap levelButtons " + (nLevel - 1));
			Assert.Equal(nGrass[nLevel - 1], GameData.nGrassRemaining);
			Assert.Equal(GameData.nPGridPos[nLevel - 1], Movement.nGridPosition);
			Assert.Equal(GameData.nLGridPos[nLevel - 1], Follow.nGridPosition);
			// The mower's height equals its cell's height, so it has reached its tile.
			Assert.Equal(Functions.FindYPosition(Follow.nGridPosition), GameData.goLawnmowerObject.transform.position.y);
			Assert.True(Scene<BGController>("_Background").skyBG.enabled);
		}
		// The tiles have landed on their cells.
		Assert.Equal(Functions.FindYPosition(Tile(5, 3)), Spawner.tInstance[Tile(5, 3)].transform.position.y);
		// After the loop the grid holds level three; as the move tests show, Tile(x, y) + 1 is the
		// cell to the right and + GameData.nSize the cell below.
		Assert.Equal(new[] { -1, -2, 0, 1, -5, -4, -3, -9 }, new[] { Tile(4, 2), Tile(5, 3), Tile(4, 1), Tile(3, 2), Tile(2, 2) + 1,
			Tile(1, 3) + 1, Tile(1, 1) + GameData.nSize, Tile(5, 1) + GameData.nSize }.Select(c => GameData.nGrid[c]));
		Assert.Equal("Axe", Spawner.tObject[Tile(4, 1)].tag);
		Assert.True(Spawner.tInstanceSprites[Tile(4, 1)].hidden);
		Assert.Equal(1, Spawner.tInstance[Tile(2, 2) + 1].GetComponent<BehaviorGrass>().nDirection);
		Assert.Equal(8, Spawner.nMaxRows);
		Assert.Equal(12, Spawner.nMaxColumns);
	}

	[Fact]
	public void ALevelAsWideAndTallAsTheGridIsLitWithinItsRowsAndClearedForTheNext()
	{
		// Level 1's start cells; grass at grid columns 2 and 4 of row 2, a fence at column 1.
		string[] sRows = Enumerable.Repeat(new string(',', GameData.nSize - 1), GameData.nSize).ToArray();
		sRows[2] = ",f,X,,X" + new string(',', GameData.nSize - 5);
		// Each row has nSize - 1 commas and so nSize cells, and rows are joined with "n"; the text
		// replaces level one's, so that level's button loads this grid.
		Spawner.sText[0] = string.Join("n", sRows);
		Run("tap levelButtons 0");
		Assert.Equal(GameData.nSize, Spawner.nMaxColumns);

		// At night, a player at the right edge lights no tile of the row's left end.
		GameData.nNightMode = 1;
		GameData.ResetPlayerPosition(Tile(30, 1));
		SpriteController.RefreshAllSpriteColor();
		PlayerLoop.RunFrame();
		// colors[3] is the shade PresentationTests finds at night on a tile far from the player.
		Assert.Equal(SpriteController.cColor[3], Spawner.tInstanceSprites[Tile(0, 1) + 1].color);

		GameData.nNightMode = 0;
		GameData.ResetPlayerPosition(Tile(2, 1));
		// Takes the mower, mows, then loads level two, whose usual count of 9 shows that no grass
		// of the wide grid was kept.
		Run("Left", "Space", "Right", "tap levelButtons 1");
		Assert.Equal(9, GameData.nGrassRemaining);
	}

	[Fact]
	public void ArrowKeysStepATileWhereFencesAndTallGrassWithoutTheMowerStopThePlayer()
	{
		Run("tap levelButtons 1", "Up", "Left");
		Assert.Equal(Tile(1, 1), Movement.nGridPosition);
		// Only two moves are counted and saved as steps, so two of the four presses were blocked.
		Run("Down", "Right");
		Assert.Equal(Tile(2, 2), Movement.nGridPosition);
		Assert.Equal(2, LawnMowerStats.nTotalMoves);
		Assert.Equal(2, PlayerPrefs.GetInt("Steps Taken"));
		// After one step right the second Right is blocked, and Up is stopped by the tall grass at
		// Tile(3, 1), code 2, because the player has no mower.
		Run("Right", "Right", "Up");
		Assert.Equal(Tile(3, 2), Movement.nGridPosition);
		Assert.Equal(2, GameData.nGrid[Tile(3, 1)]);
	}

	[Fact]
	public void SpaceTakesTheMowerOnItsTileAndLeavesIt()
	{
		// Space does nothing until the player stands on the mower's tile.
		Run("tap levelButtons 0", "Space");
		Assert.False(Movement.bMoveMower);
		Sounds();
		Run("Left", "Space");
		Assert.True(Movement.bMoveMower);
		Assert.Equal(new[] { "LMOn", "LMLoop" }, Sounds());
		Assert.True(MowerSound.isPlaying && MowerSound.loop);
		// With the mower taken, it moves into the player's new cell and to the player's exact
		// position.
		Run("Down");
		Assert.Equal(Tile(1, 2), Follow.nGridPosition);
		Assert.Equal(GameData.goPlayerObject.transform.position, GameData.goLawnmowerObject.transform.position);
		// After Space drops it, the mower stays on Tile(1, 2) while the player walks on.
		Run("Space", "Down");
		Assert.False(Movement.bMoveMower);
		Assert.Equal(new[] { "LMOff" }, Sounds());
		Assert.Equal(Tile(1, 2), Follow.nGridPosition);
	}

	[Fact]
	public void MowingCutsEachGrassOnceAndShowsItCut()
	{
		// Taking the mower on Tile(1, 1) mows that tile at once (12 to 11); after Right, stepping
		// back onto the cut tile mows nothing, so each grass counts once in the count, the saved
		// total and the metric events.
		Run("tap levelButtons 0", "Left", "Space");
		Assert.Equal(11, GameData.nGrassRemaining);
		Assert.Equal(0, GameData.nGrid[Tile(1, 1)]);
		Assert.Equal("CutGrass", Spawner.tInstance[Tile(1, 1)].tag);
		Assert.Equal(SpriteController.vCutGrassUV, Spawner.tInstanceSprites[Tile(1, 1)].lowerLeftUV);
		Run("Right", "Left");
		Assert.Equal(10, GameData.nGrassRemaining);
		Assert.Equal(2, PlayerPrefs.GetInt("Grass Mowed"));
		Assert.Equal(2, Playtomic.events.Count(e => e == "CustomMetric Grass Mowed"));
	}

	[Fact]
	public void LockedGatesWantAKeyAndOneWayGatesOpenOnlyFromTheirSide()
	{
		// Without a key, the locked gate right of Tile(2, 2) keeps code -4 and holds the player
		// back.
		Run("tap levelButtons 1", "Right", "Down", "Right");
		Assert.Equal(-4, GameData.nGrid[Tile(2, 2) + 1]);
		Assert.Equal(Tile(2, 2), Movement.nGridPosition);

		Start();
		Run("tap levelButtons 2");
		// Placed left of level three's one-way gate, the player pushes at it from the side that
		// does not open: the code stays -5 and no sound plays.
		GameData.ResetPlayerPosition(Tile(2, 2));
		Sounds();
		Run("Right");
		Assert.Equal(-5, GameData.nGrid[Tile(2, 2) + 1]);
		Assert.Empty(Sounds());
	}

	[Fact]
	public void LevelTwoTakesAKeyThroughItsGateAndASeedForTheMudTheMowerCantCross()
	{
		Run("tap levelButtons 1");
		Sounds();
		// Down takes the key: its object sprite is hidden, the ground under it is shown and the
		// key icon appears.
		Run("Down");
		Assert.Equal(new[] { "keySound" }, Sounds());
		Assert.Equal(1, GameData.nKeys);
		Assert.True(Spawner.tObjectSprites[Tile(1, 2)].hidden);
		Assert.False(Spawner.tInstanceSprites[Tile(1, 2)].hidden);
		Assert.False(GUIController.keyGUI[0].hidden);
		Run("Up", "Right", "Space", "Left", "Down", "Down", "Right", "Up");
		Sounds();
		// The key opens the gate with the swing sound and its icon is hidden again.
		Run("Right");
		Assert.Equal(new[] { "openLockedGateSwingSound" }, Sounds());
		Assert.Equal(0, GameData.nKeys);
		Assert.True(GUIController.keyGUI[0].hidden);
		Run("Right", "Up", "Right", "Down", "Left", "Down");
		Assert.Equal(1, GameData.nSeeds);
		Assert.Equal(Tile(3, 2), Movement.nGridPosition);
		// The seed is planted at Tile(3, 3), which then carries the cut grass tag.
		Run("Space", "Down", "Space");
		Assert.Equal(0, GameData.nSeeds);
		Assert.Equal("CutGrass", Spawner.tInstance[Tile(3, 3)].tag);
		Run("Up", "Space", "Down");
		Sounds();
		Run("Right");
		Assert.Equal(new[] { "openLockedGateSound" }, Sounds());
		Run("Right");
		// State 12 follows completing the level, as in StartTests' example run, and the level's 17
		// moves are saved.
		Assert.Equal(12, GameData.nGameState);
		Assert.Equal(17, PlayerPrefs.GetInt("Moves Level 2"));
		Assert.Equal(new[] { 1, 1, 1, 2 }, new[] { "Keys Collected", "Seeds Collected", "Seeds Planted", "Gates Opened" }.Select(PlayerPrefs.GetInt));
	}

	[Fact]
	public void LevelThreeTakesTheAxeToTheTreeAndMowsTheBabyGrassOnce()
	{
		Run("tap levelButtons 2", "Right", "Space", "Left", "Right", "Right", "Right");
		Assert.True(GameData.bAxe);
		Assert.False(GUIController.axeGUI.hidden);
		Run("Right", "Down", "Left");
		Assert.Equal(Tile(5, 2), Movement.nGridPosition);
		// With the axe held, a field tap next to the tree chops it and sets its cell to 0.
		Run("touch 480 400");
		Assert.Equal(0, GameData.nGrid[Tile(4, 2)]);
		Assert.Equal(1, PlayerPrefs.GetInt("Trees Chopped"));
		// The field tap also left the mower, as the player stands on it.
		Run("Space", "Left", "Left");
		// Mowing baby grass leaves code -6 and the cut baby grass picture.
		Assert.Equal(-6, GameData.nGrid[Tile(3, 2)]);
		Assert.Equal(SpriteController.vCutBabyGrassUV, Spawner.tInstanceSprites[Tile(3, 2)].lowerLeftUV);
		Run("Left", "Left", "Right");
		Assert.Equal(Tile(2, 2), Movement.nGridPosition);
		Run("Left", "Down", "Right", "Right", "Right", "Right");
		Assert.Equal(12, GameData.nGameState);
		Assert.Equal(3, GameData.nMedalEarned[3]);
		Run("tap levelButtons 0");
		// Starting level one hides the axe icon again.
		Assert.True(GUIController.axeGUI.hidden);
	}

	[Fact]
	public void TheMedalFollowsTheMovesAndTheBestRunIsKept()
	{
		Run("tap levelButtons 0");
		// Each pair gives the moves and the expected medal: with level one's goal of 18, 19 moves
		// earn 0, 18 earn 1 and 12 earn 3, and the later 13 does not replace the saved best of 12.
		foreach (int[] run in new[] { new[] { 19, 0 }, new[] { 18, 1 }, new[] { 14, 2 }, new[] { 12, 3 }, new[] { 13, 2 } })
		{
			GameData.nLevelComplete = -1;
			LawnMowerStats.nTotalMoves = run[0];
			new MessageLevelComplete();
			PlayerLoop.RunFrame();
			Assert.Equal(run[1], GameData.nCurrentMedal);
		}
		Assert.Equal(12, PlayerPrefs.GetInt("Moves Level 1"));
		Assert.Equal(3, GameData.nMedalEarned[1]);

		PlayerPrefs.SetInt("Moves Level 2", 20);
		// Start rereads the saved move counts: 20 moves give level two medal 1, and the stars come
		// to 3 + 1 = 4.
		Start();
		Assert.Equal(new[] { 3, 1 }, new[] { GameData.nMedalEarned[1], GameData.nMedalEarned[2] });
		Assert.Equal(4, GameData.nStarsEarned);
	}
}
