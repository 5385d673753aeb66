/*
 * Checks the state right after the game starts, how posted messages reach their listeners, and a
 * full play of level one read from example.txt before level two is loaded over it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void TheGameStartsAtTheMenuWithTheLevelsReadAndTheSavedOptionsApplied()
	{
		// State 1 is the menu, with its background, title music and three level buttons; the pad
		// stays hidden here.
		Assert.Equal(1, GameData.nGameState);
		Assert.True(Scene<BGController>("_Background").mainMenuBG.enabled);
		Assert.Equal(new[] { "titleMusic" }, Sounds());
		Assert.Equal(3, GUIController.levelButtons.Count(b => !b.hidden));
		Assert.Equal(new[] { 18, 14, 12 }, new[] { GameData.nMovesGoal[0, 0], GameData.nMovesGoal[1, 0], GameData.nMovesGoal[2, 0] });
		Assert.Equal(Tile(2, 1), GameData.nPGridPos[0]);
		Assert.Equal(Tile(2, 1), GameData.nLGridPos[2]);
		Assert.True(GUIController.dPad.All(b => b.hidden));

		// These saved options take effect on the next Start: volume state 2 mutes the music, and
		// the pad option moves the pad to x 180.
		PlayerPrefs.SetInt("Volume State", 2);
		PlayerPrefs.SetInt("Options: DPad", 1);
		PlayerPrefs.SetInt("Options: Auto Camera", 1);
		Start();
		Assert.Equal(2, GUIController.soundGUI.state);
		Assert.Equal(0, Scene<AudioController>("_Audio").MusicSource.volume);
		Assert.Equal(1, GameData.dPadXOffset);
		Assert.Equal(180, GUIController.dPad[0].position.x);
		Assert.False(CameraController.bAutoCenter);
	}

	[Fact]
	public void AMessageReachesItsListenersWithItsFieldsSet()
	{
		Run("tap levelButtons 0");
		int nStart = Movement.nGridPosition;
		// Creating the message only posts it; the player moves once RunFrame has run.
		new MessageSwipeMovement(GameData.nDirectionalValue[2]);
		PlayerLoop.RunFrame();
		Assert.Equal(nStart + 2 * GameData.nSize, Movement.nGridPosition);
	}

	[Fact]
	public void ListenersWithoutTheMethodAreSkippedAndDestroyedOnesDropped()
	{
		Run("tap levelButtons 0");
		int nMower = Follow.nGridPosition;
		new MessageShowLawnmower(1);
		PlayerLoop.RunFrame();
		// Once the mower object is destroyed, the move message changes nothing, and the mower's
		// cell stays the same.
		Object.Destroy(GameData.goLawnmowerObject);
		new MessageMoveMower(2);
		PlayerLoop.RunFrame();
		Assert.Equal(nMower, Follow.nGridPosition);
	}

	[Fact]
	public void TheExampleMowsLevelOneToGoldAndTheNextLevelReplacesIt()
	{
		Sounds();
		// Empty lines and lines starting with # are left out, so example.txt can carry notes.
		Run(File.ReadAllLines("example.txt").Where(l => l.Length > 0 && !l.StartsWith("#")).ToArray());
		Assert.Equal(12, GameData.nGameState);
		Assert.Equal(3, GameData.nCurrentMedal);
		Assert.Equal(3, GameData.nStarsEarned);
		Assert.Equal(12, PlayerPrefs.GetInt("Moves Level 1"));
		Assert.Equal(12, PlayerPrefs.GetInt("Grass Mowed"));
		Assert.Contains("LevelCounterMetric Completed Level 1", Playtomic.events);
		Assert.Contains("LevelCounterMetric Moves Taken 1 12", Playtomic.events);
		Assert.False(Scene<BGController>("_Background").mainMenuBG.enabled || Scene<BGController>("_Background").skyBG.enabled);
		string[] sounds = Sounds();
		Assert.Equal(new[] { "summerMusic", "LMOn", "LMLoop" }, sounds.Take(3));
		// After the mower sounds come levelClear and three chimes.
		Assert.Equal(new[] { "LMOff", "levelClear", "chimes", "chimes", "chimes" }, sounds.Skip(3));
		// The tiles drop away below their cells.
		Assert.True(Spawner.tInstance[Tile(1, 1)].transform.position.y < Functions.FindYPosition(Tile(1, 1)) - 100);

		Run("tap levelButtons 1");
		Assert.Equal(11, GameData.nGameState);
		Assert.Equal(0, LawnMowerStats.nTotalMoves);
		Assert.Equal(9, GameData.nGrassRemaining);
		Assert.True(GUIController.lawnmowerButton.state == 0 && GUIController.lawnmowerButton.disabled);
		// Level two has 33 active grass objects, and the sprite manager holds those plus two more
		// sprites; loading it plays no sound.
		Assert.Equal(33, PlayerLoop.objects.Count(o => o.activeSelf && o.GetComponent<BehaviorGrass>()));
		Assert.Equal(33 + 2, Scene<SpriteManager>("_SpriteManager").sprites.Count);
		Assert.Empty(Sounds());
	}
}
