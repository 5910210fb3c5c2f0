/*
 * Runs the level-select screen. level is static, so the chosen index outlives this scene and
 * SceneLevels reads it. Start reads the profile's open levels and cheat flag, starts at the last
 * open level and wires six buttons. Every step calls UpdateSelectLevel, which locks the arrows at
 * the ends, enables Play only for open levels and shows either the map preview or the lock, plus
 * the stars.
 */
using UnityEngine;

public class SceneSelectLevel : MonoBehaviour 
{
	public PanelButton[] listButtoms;
	public My3DGuiLineNumbers cifNomberLevel;
	public GameObject fonLock;
	public GameObject goLock;
	
	/// <summary>
	/// Star markers for one, two and three stars.
	/// </summary>
	public Transform[] LevelRating = new Transform[3];
	
	private static int level;
	private bool[] listGetOpenedLevels;
	
	public static int Level
	{
		get{return level;}
		set{level = value;}
	}
	
	private bool cheatcode;
	
	private void Awake()
	{
		
	}
	
	private void Start()
	{
		ControllerGamePause.Pause = false;
        ControllerScenes.GameModePlay = false;
		
		cheatcode = Profile.CheatcodeIs;
		listGetOpenedLevels = Profile.GetLevelOpen();
		level = LastLevel();
		
		// Button order: 0 play, 1 back, 2 next, 3 next ten, 4 previous, 5 previous ten.
		listButtoms[0].Click_Buttom += ClickPlay;
		listButtoms[1].Click_Buttom += ClickBack;
		listButtoms[2].Click_Buttom += ClickSelectLevelNext1;
		listButtoms[3].Click_Buttom += ClickSelectLevelNext10;
		listButtoms[4].Click_Buttom += ClickSelectLevelBack1;
		listButtoms[5].Click_Buttom += ClickSelectLevelBack10;
		
		if(Music.GetPlaying != MusicList.MenuMusic)
		{
			Music.PlaySmooth(MusicList.MenuMusic);
		};
		
		UpdateSelectLevel();
	}
	
	private void ClickBack(System.Object obj)
	{
		
		ControllerScenes.LoadScene(ControllerScenes.SceneNameMenu, false);
	}
	
	private void ClickPlay(System.Object obj)
	{
		ControllerScenes.LoadScene(ControllerScenes.SceneNamePlayLevels, false);
	}
	
	private void ClickSelectLevelNext1(System.Object obj)
	{
		if(Level < MapLevel.End_level)
		{
			Level ++;
			UpdateSelectLevel();
		};	
	}
	
	private void ClickSelectLevelNext10(System.Object obj)
	{
		if(Level < MapLevel.End_level)
		{
			// Clamped to the last level. With End_level 99, going from 95 gives 105, which clamps
			// to 99.
			Level += 10;
			if(level > MapLevel.End_level)
			{
				level = MapLevel.End_level;
			};
			UpdateSelectLevel();
		};	
	}
	
	private void ClickSelectLevelBack1(System.Object obj)
	{
		if(Level > 0)
		{
			Level --;
			UpdateSelectLevel();
		};	
	}
	
	private void ClickSelectLevelBack10(System.Object obj)
	{
		if(Level > 0)
		{
			// Clamped at zero, so 3 becomes -7 and then 0.
			Level -= 10;
			if(level < 0)
			{
				level = 0;
			};
			UpdateSelectLevel();
		};	
	}
	
	private int LastLevel()
	{
		int _lastLevel = 0;
		for(int i = 0; i < listGetOpenedLevels.Length; ++i)
		{
			// Returns the index just before the first closed level; if all are open, it returns
			// the last index. For example, [open, open, closed] gives 1.
			_lastLevel = i;
			if(!listGetOpenedLevels[_lastLevel])
			{
				return _lastLevel-1;
			};
		};
		
		return _lastLevel;
	}
	
	private void SetNomberLevel(int l)
	{
		string stroka = string.Empty;
		// Shown 1-based and padded to three digits: index 4 shows "005", 41 shows "042" and 149
		// shows "150".
		int number = l+1;
		if(number >= 100)
		{
			stroka = string.Empty + number;
		};
		
		if(number < 100)
		{
			stroka = "0" + number;
		};
		
		if(number < 10)
		{
			stroka = "00" + number;
		};
		
		cifNomberLevel.SetNumber(stroka, false);
	}
	
	private void UpdateSelectLevel()
	{
		// Unlocks all four arrows first, then locks back at 0 and forward at End_level.
		for(int i = 2; i < 6; ++i)
		{
			listButtoms[i].blocked = false;
		};
		if(level == 0)
		{
			listButtoms[4].blocked = true;
			listButtoms[5].blocked = true;
		};
		
		if(level == MapLevel.End_level)
		{
			listButtoms[2].blocked = true;
			listButtoms[3].blocked = true;
		};
		
		
		bool isOpen = listGetOpenedLevels[Level];
		// The cheat flag opens every level, both for Play and for the preview.
		if(cheatcode)
		{
			isOpen = true;
		};
		
		listButtoms[0].blocked = !isOpen;
		
		SetNomberLevel(level);
		
		// Clears the previous map before the new preview loads, so a locked level shows only the
		// lock.
		MapLevel.ClearLevel();
		if(isOpen)
		{
			fonLock.renderer.enabled = false;
			goLock.renderer.enabled = false;
			
			MapLevel.LoadLevel(Level);
		}else
		{
			fonLock.renderer.enabled = true;
			goLock.renderer.enabled = true;
		};
		
		//Receive stars
		int starInLevel = Profile.GetStarInLevel(level);
		
		for(int i=0; i<3; i++)
		{
			LevelRating[i].renderer.enabled = false;
		}
		// Shows one marker only, the one for the exact count; 0 stars shows none.
		if(starInLevel>0)
			LevelRating[starInLevel-1].renderer.enabled = true;
	}
}
