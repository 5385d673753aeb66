/*
 * Checks what the player sees after scripted input: where the camera sits, how tiles around the
 * player are shaded by day and at night, which picture and draw layer the player's sprite uses,
 * and what the game saves or resets when it starts.
 */
using UnityEngine;
using Xunit;

public class PresentationTests : SceneTest
{
	[Fact]
	public void TheCameraStepsTowardThePlayerOnlyOutsideTheDeadZone()
	{
		Run("tap levelButtons 0");
		Transform camera = Camera.main.transform;
		Assert.Equal(GameData.goPlayerObject.transform.position.x, camera.position.x);
		// After two steps right the camera stands at x 8, and each Down then lowers it by 4 units.
		Run("Right", "Right");
		Assert.Equal(new Vector3(8, -12, -10), camera.position);
		Run("Down");
		Assert.Equal(new Vector3(8, -16, -10), camera.position);
		Run("Down");
		Assert.Equal(new Vector3(8, -20, -10), camera.position);
	}

	[Fact]
	public void TheTilesAroundThePlayerAreLitAndAtNightTheLevelDarkens()
	{
		Color[] colors = SpriteController.cColor;
		Run("tap levelButtons 0", "Right", "Right");
		// With the player on Tile(4, 1), its own cell and the neighbours to the left and below get
		// colors[0], and a cell two columns away gets colors[2].
		Assert.Equal(new[] { colors[0], colors[0], colors[0], colors[2] },
			new[] { Ground(Tile(4, 1)), Ground(Tile(3, 1)), Ground(Tile(4, 2)), Ground(Tile(2, 1)) });

		GameData.nNightMode = 1;
		SpriteController.RefreshAllSpriteColor();
		PlayerLoop.RunFrame();
		// At night a diagonal neighbour gets colors[1], a cell two rows down a 0.4 grey, and a far
		// cell colors[3].
		Assert.Equal(new[] { colors[0], colors[1], new Color(.4f, .4f, .4f, 1), colors[3] },
			new[] { Ground(Tile(4, 2)), Ground(Tile(3, 2)), Ground(Tile(3, 3)), Ground(Tile(1, 3)) });
	}

	static Color Ground(int nCell) { return Spawner.tInstanceSprites[nCell].color; }

	[Fact]
	public void ThePlayersSpriteFollowsFacingAndTheMower()
	{
		Run("tap levelButtons 0", "Down");
		Sprite player = GameData.spPlayerSprite;
		Assert.Equal(SpriteController.vPlayerUV[2], player.lowerLeftUV);
		Assert.Equal((4 + 1 + 4 + 1) * 10 + 9, player.drawLayer);
		Assert.False(GameData.spLawnmowerSprite.hidden);
		Run("Up", "Left");
		// Facing index 3 with the mower taken shows the mower picture and hides the mower's own
		// sprite; after Space drops it, Right shows the pushing picture at index 1.
		Assert.Equal(SpriteController.vPlayerLMUV[3], player.lowerLeftUV);
		Assert.True(GameData.spLawnmowerSprite.hidden);
		Run("Space", "Right");
		Assert.Equal(SpriteController.vPlayerPushUV[1], player.lowerLeftUV);
	}

	[Fact]
	public void TheUpdateMarkIsWrittenOnceAndAPageOutOfRangeGoesBackToOne()
	{
		// The first start writes 1.13, a later start keeps a larger saved mark, and a saved page
		// of 3 falls back to 1 and is saved again.
		Assert.Equal(1.13f, PlayerPrefs.GetFloat("Last Update"));
		PlayerPrefs.SetFloat("Last Update", 2);
		PlayerPrefs.SetInt("Level Select Page", 2);
		Start();
		Assert.Equal(2f, PlayerPrefs.GetFloat("Last Update"));
		Assert.Equal(2, GUIController.levelSelectPage);
		PlayerPrefs.SetInt("Level Select Page", 3);
		Start();
		Assert.Equal(1, GUIController.levelSelectPage);
		Assert.Equal(1, PlayerPrefs.GetInt("Level Select Page"));
	}

	[Fact]
	public void MeshFixLoadsTheMaterialsAtStart()
	{
		MeshRenderer meshRenderer = Scene<MeshRenderer>("_MeshFixTarget");
		Assert.Equal("UIToolkitMaterial 0", meshRenderer.materials[0].name);
		Assert.Equal("SpriteSheet", meshRenderer.materials[7].name);
		Assert.Equal(8, Scene<MeshFix>("_MeshFix").m.subMeshCount);
	}
}
