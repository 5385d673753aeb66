using UnityEngine;
using System;
using System.Text.RegularExpressions;

/// <summary>
/// The game's GUI on the "UI" object: the menu's level buttons and options, the play screen's
/// d-pad, lawnmower button and item icons, and the sound button, which shows at all times.
/// Positions are in UIToolkit's frame (y negative downward from the top); GameData.LoadPlayerPrefs
/// sets the x of the d-pad, the icons and the lawnmower button.
/// </summary>
public class GUIController : MonoBehaviour
{
	static public UITouchableSprite[] dPad = new UITouchableSprite[4];	// index i moves in direction i: 0 up, 1 right, 2 down, 3 left
	static public UIStateButton lawnmowerButton;						// state 0 no mower here, 1 can take it, 2 taken
	static public UISprite[] keyGUI = new UISprite[4];
	static public UISprite[] seedGUI = new UISprite[4];
	static public UISprite axeGUI;
	static public UIStateButton soundGUI;								// state = AudioController.volumeState
	static public UIStateButton optionLeftDPad;
	static public UIStateButton optionAutoCamera;
	static public UITouchableSprite[] levelButtons;						// button i starts level i + 1
	static public float nScale;
	static public float nWidthExtra;
	static public float nHeightExtra;
	static public int levelSelectPage;
	
	public void Awake()
	{
		nScale = Screen.height / 640f;
		nWidthExtra = Screen.width - 960 * nScale;
		nHeightExtra = Screen.height - 640 * nScale;
		
		for(int i=0; i<4; i++)
		{
			int nDirection = i;
			// Up and left make the upper row, right and down the lower one.
			float fTop = (i == 0 || i == 3) ? -410 : -520;
			dPad[i] = new UITouchableSprite(0, fTop * nScale, 160 * nScale, 110 * nScale);
			dPad[i].onTouchUpInside = () => new MessageSwipeMovement(GameData.nDirectionalValue[nDirection]);
			keyGUI[i] = new UISprite(0, -590 * nScale, 40 * nScale, 40 * nScale);
			seedGUI[i] = new UISprite(0, -590 * nScale, 40 * nScale, 40 * nScale);
		}
		axeGUI = new UISprite(0, -590 * nScale, 40 * nScale, 40 * nScale);
		
		lawnmowerButton = new UIStateButton(0, -480 * nScale, 164 * nScale, 150 * nScale);
		lawnmowerButton.disabled = true;
		lawnmowerButton.onTouchUpInside = () => new MessageDoAction(0);
		
		soundGUI = new UIStateButton(Screen.width - 83 * nScale, 0, 83 * nScale, 83 * nScale);
		soundGUI.onTouchUpInside = () =>
		{
			// 0 plays all, 1 mutes the music, 2 mutes everything.
			AudioController.volumeState = (AudioController.volumeState + 1) % 3;
			soundGUI.state = AudioController.volumeState;
			PlayerPrefs.SetInt("Volume State", AudioController.volumeState);
			new MessageVolumeChanged();
		};
		
		optionLeftDPad = new UIStateButton(40 * nScale, -560 * nScale, 200 * nScale, 60 * nScale);
		optionLeftDPad.onTouchUpInside = () => ToggleOption(optionLeftDPad, "Options: DPad");
		optionAutoCamera = new UIStateButton(280 * nScale, -560 * nScale, 200 * nScale, 60 * nScale);
		optionAutoCamera.onTouchUpInside = () => ToggleOption(optionAutoCamera, "Options: Auto Camera");
		
		levelButtons = new UITouchableSprite[Regex.Matches(LevelData.sLevelString, "<Level>").Count];
		for(int i=0; i<levelButtons.Length; i++)
		{
			int nLevel = i + 1;
			levelButtons[i] = new UITouchableSprite((100 + 140 * i) * nScale, -250 * nScale, 100 * nScale, 100 * nScale);
			levelButtons[i].onTouchUpInside = () =>
			{
				GameData.nArcadeLevel = nLevel;
				ChangeGameState(11);
			};
		}
	}
	
	public void Start()
	{
		Messenger.instance.Listen("gotOrUsedItem", this);
		Messenger.instance.Listen("spawningComplete", this);
		ChangeGameState(1);
	}
	
	// Flips an option, saves it, and lets GameData apply the saved options again.
	static void ToggleOption(UIStateButton option, String sKey)
	{
		option.state = 1 - option.state;
		PlayerPrefs.SetInt(sKey, option.state);
		GameData.LoadPlayerPrefs();
	}
	
	/// <summary>
	/// 1 is the menu, 11 play and 12 level complete. The play widgets show only in 11, the level
	/// buttons and options only in 1 and 12.
	/// </summary>
	public void ChangeGameState(int nState)
	{
		GameData.nGameState = nState;
		new MessageChangeBGImage(nState);
		
		foreach(UITouchableSprite button in dPad)
			button.hidden = nState != 11;
		lawnmowerButton.hidden = nState != 11;
		foreach(UITouchableSprite button in levelButtons)
			button.hidden = nState != 1 && nState != 12;
		optionLeftDPad.hidden = nState != 1 && nState != 12;
		optionAutoCamera.hidden = nState != 1 && nState != 12;
		_GotOrUsedItem(null);
		
		switch(nState)
		{
			case 1:
				new MessagePlaySound("MenuMusic");
				GameData.CountStars();
				break;
			case 11:
				// No tutorial screen ships, so play starts with the tutorial done.
				GameData.bTutorialDone = true;
				GameData.nLevelStartTime = (int)Time.time;
				new MessagePlaySound("SummerMusic");
				new MessageSpawnArcade();
				break;
			case 12:
				GameData.CountStars();
				new MessagePlaySound("LevelClear");
				if(GameData.nCurrentMedal > 0)
					new MessagePlaySound(GameData.nCurrentMedal + "Chime");
				break;
		}
	}
	
	// A new level starts with no items: the icons of the last one go, and the lawnmower button
	// shows the start cells.
	public void _SpawningComplete(MessageSpawningComplete msg)
	{
		_GotOrUsedItem(null);
		Movement.LawnmowerUIButton();
	}
	
	// One icon for each key and seed held, and the axe once found; only during play.
	public void _GotOrUsedItem(MessageGotOrUsedItem msg)
	{
		for(int i=0; i<4; i++)
		{
			keyGUI[i].hidden = GameData.nGameState != 11 || i >= GameData.nKeys;
			seedGUI[i].hidden = GameData.nGameState != 11 || i >= GameData.nSeeds;
		}
		axeGUI.hidden = GameData.nGameState != 11 || !GameData.bAxe;
	}
}
