/*
 * Sets up a play level: it enters play mode, starts a level theme, loads the map for
 * SceneSelectLevel.Level and shows its 1-based number. The help screen loads on the first Update.
 * The static thisLink exposes the time left, which Music reads, and ResetTime and PlayMusicLevel
 * act on it.
 */
using UnityEngine;

public class SceneLevels : MonoBehaviour 
{	
	/// <summary>
	/// Countdown fields start at 1:10 and are read by other classes; ResetTime sets them to
	/// HOW_MINUTES:HOW_SECONDS, which is 1:30.
	/// </summary>
	public int timeMinutesToEnd = 1;
   	public int timeSecondsToEnd = 10;
	
	public bool arrowInfinitely;
	public bool timeInfinitely; 
	public bool timePause;
	public bool blockAddArrow;
	
	public bool hideGUI;
    public int startLevel;
	
	public static SceneLevels thisLink;
	
    public const int HOW_MINUTES = 1;
    public const int HOW_SECONDS = 30;

    private int levelsToReplaceMusic;
	
	private bool selectMusic;
	private bool firstStart;
	
	private void Awake()
	{
		thisLink = this;
		useGUILayout = false;
		
		// Random.Range(0, 2) yields 0 or 1, so each theme is equally likely to come first.
		if(Random.Range(0, 2) == 0)
		{
			selectMusic = false;
		}else
		{
			selectMusic = true;
		};
	}
	
	private void Start()
	{
        ControllerScenes.GameModePlay = true;
		
		PlayMusicLevel();

		MapLevel.LoadLevel(SceneSelectLevel.Level);
		ShowNomberLevel.SetShow(SceneSelectLevel.Level+1);
	}
	
    private void Update()
	{
		if(!firstStart)
		{
			firstStart = true;
			// Deferred to the first frame, so it runs after Start has loaded the map.
			ControllerScenes.LoadHelpLevel(SceneSelectLevel.Level);
		};
	}
    public static void ResetTime()
    {
        thisLink.timeMinutesToEnd = HOW_MINUTES;
        thisLink.timeSecondsToEnd = HOW_SECONDS;
        ControllerTime.UpdateTime();
    }
	
	public static void PlayMusicLevel()
	{ 
		// Counter of calls left before the theme changes. It starts at 0, so the first call drops
		// to -1 and picks a theme.
		thisLink.levelsToReplaceMusic --;
		if(thisLink.levelsToReplaceMusic <= 0)
		{
		   // The upper bound is exclusive, so the theme lasts for 3, 4 or 5 calls.
		   thisLink.levelsToReplaceMusic = Random.Range(3, 6);
            
            if(thisLink.selectMusic)
			{
				Music.PlaySmooth(MusicList.Music2);
			}else
			{
				Music.PlaySmooth(MusicList.Music3);
				
			};
			// Flips the choice, so the two level themes alternate.
			thisLink.selectMusic = !thisLink.selectMusic;
		};
	}
}
