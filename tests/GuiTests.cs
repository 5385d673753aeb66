/*
 * Plays the game through SceneTest's scripted input, with taps on named GUI buttons, touches given
 * in screen pixels, drags, pinches, waits and key names, and then checks the static state of the
 * movement, GUI, camera and audio classes. Tests about saved settings call Start() again, so the
 * game rereads them before the check.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuiTests : SceneTest
{
	static Camera MainCamera { get { return Camera.main; } }

	[Fact]
	public void TheDPadMovesThePlayerWithoutTappingTheField()
	{
		// Level one puts the player on Tile(2, 1), so pad button 1 steps right to Tile(3, 1) and
		// button 2 steps down; the camera size staying at 40 shows that neither tap counted as a
		// field tap.
		Run("tap levelButtons 0", "tap dPad 1");
		Assert.Equal(Tile(3, 1), Movement.nGridPosition);
		Run("tap dPad 2");
		Assert.Equal(Tile(3, 2), Movement.nGridPosition);
		Assert.Equal(40, MainCamera.orthographicSize);
	}

	[Fact]
	public void TheLawnmowerButtonWorksOnlyOnTheMowersTile()
	{
		Run("tap levelButtons 0", "tap lawnmowerButton");
		Assert.True(GUIController.lawnmowerButton.disabled);
		Assert.False(Movement.bMoveMower);
		// Left brings the player onto the mower's tile, which enables the button (state 1); one
		// tap takes the mower (state 2) and the next leaves it.
		Run("Left");
		Assert.Equal(1, GUIController.lawnmowerButton.state);
		Run("tap lawnmowerButton");
		Assert.True(Movement.bMoveMower);
		Assert.Equal(2, GUIController.lawnmowerButton.state);
		Run("tap lawnmowerButton");
		Assert.False(Movement.bMoveMower);
	}

	[Fact]
	public void AFieldTapZoomsTheCameraAndTakesTheMowerUnderThePlayer()
	{
		Run("tap levelButtons 0", "Left", "touch 480 400");
		Assert.Equal(60, MainCamera.orthographicSize);
		Assert.True(Movement.bMoveMower);
		Run("touch 480 400", "touch 480 400");
		Assert.Equal(40, MainCamera.orthographicSize);
	}

	[Fact]
	public void TouchesOnTheHudAreNoFieldTapsOnEitherSide()
	{
		// With the pad on the right, touches in the top corners and the bottom right fall on the
		// HUD; once the pad option moves it left, the left touch is HUD and the top-right one
		// becomes a field tap that zooms to 60.
		Run("tap levelButtons 0", "touch 700 100", "touch 100 100", "touch 940 620");
		Assert.Equal(40, MainCamera.orthographicSize);
		PlayerPrefs.SetInt("Options: DPad", 1);
		GameData.LoadPlayerPrefs();
		Run("touch 100 200");
		Assert.Equal(40, MainCamera.orthographicSize);
		Run("touch 700 100");
		Assert.Equal(60, MainCamera.orthographicSize);
	}

	[Fact]
	public void DragPansTheCameraAndPinchZoomsItWithinBounds()
	{
		Run("tap levelButtons 0");
		Vector3 vStart = MainCamera.transform.position;
		// A drag of 70 by -35 pixels moves the camera by -20 and 10 units, against the drag; one
		// second later it has returned to the start.
		Run("drag 400 400 70 -35");
		Assert.Equal(vStart + new Vector3(-20, 10, 0), MainCamera.transform.position);
		Run("wait 1");
		Assert.Equal(vStart, MainCamera.transform.position);
		Run("pinch 50");
		Assert.Equal(30, MainCamera.orthographicSize);
		Run("pinch -500");
		Assert.Equal(100, MainCamera.orthographicSize);
	}

	[Fact]
	public void TheSoundButtonStepsThroughTheVolumePresets()
	{
		AudioController audio = Scene<AudioController>("_Audio");
		// Each row holds the mower, music and effect volumes for states 0, 1, 2 and then 0 again,
		// so four taps leave state 1, which is saved.
		float[][] volumes = { new[] { 0.5f, 1f, 1f }, new[] { 0.5f, 0f, 1f }, new[] { 0f, 0f, 0f }, new[] { 0.5f, 1f, 1f } };
		for (int i = 0; i < volumes.Length; i++)
		{
			Assert.Equal(i % 3, AudioController.volumeState);
			Assert.Equal(volumes[i], new[] { audio.audioSource.volume, audio.MusicSource.volume, audio.effectSource.volume });
			Run("tap soundGUI");
		}
		Assert.Equal(1, PlayerPrefs.GetInt("Volume State"));
		Start();
		Assert.Equal(1, GUIController.soundGUI.state);
	}

	[Fact]
	public void TheOptionsMoveTheDPadLeftAndStopTheCameraFollowingAndAreKept()
	{
		Run("tap optionLeftDPad", "tap optionAutoCamera");
		Start();
		Assert.Equal(new float[] { 180, 180, 5, 5 }, GUIController.dPad.Select(b => b.position.x));
		Assert.True(GUIController.keyGUI[0].position.x > 480);
		Run("tap levelButtons 0");
		Vector3 vStart = MainCamera.transform.position;
		Run("Right", "Right", "Down", "Down");
		Assert.Equal(vStart, MainCamera.transform.position);
	}
}
