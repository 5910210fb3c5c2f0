/*
 * Plays one background theme at a time through a lazily created, persistent AudioSource. Update
 * fades the volume toward levelVolume when smoothPlay is set, and toward zero when it is not. When
 * a game theme fades out, its playback position goes into setTime and oldMusic, and PlaySmooth or
 * PlayResume can start it again from there. PlayReplace queues a theme that starts once the
 * fade-out reaches zero.
 */
using UnityEngine;


///
 /// Управление музыкой.
 /// 
public class Music : MonoBehaviour 					
{
	/// <summary>
	/// Playback position saved at the end of a fade-out; ResetOldTime clears it whenever the menu
	/// theme starts.
	/// </summary>
	private static float setTime;
	private static Music _instance;
	private static MusicList oldMusic;
	
	private MusicList getMusicTipe;
	private bool timeOver;					
	private bool timeOverMusicReplace;	
	private bool smoothPlay;
	/// <summary>
	/// When set, the next fade-out keeps no position; Play clears it again.
	/// </summary>
	private static bool noSaveTime;
	private float volume;
	/// <summary>
	/// Theme queued by PlayReplace; None means none is waiting.
	/// </summary>
	private MusicList replace;
    /// <summary>
    /// Target volume for fade-ins, taken from the profile and updated by SetVolume.
    /// </summary>
    private float levelVolume;
	
	private static Music instance
	{
		get 
		{
			if (_instance == null) 
			{
				// The first access creates the object with a looping AudioSource; Start then keeps
				// it alive across scene loads.
				GameObject go = new GameObject ("Music");
				_instance = go.AddComponent<Music> ();
				go.AddComponent<AudioSource>();
				go.audio.loop = true;
			}
			
			return _instance;
		}		
	}
	
	/// <summary>
	/// Получить какая тема (тема) в настоящее время воспроизводится.
	/// </summary>
	/// <value>The get playing.</value>
	public static MusicList GetPlaying
	{
		get
		{
			return instance.getMusicTipe;
		}
	}

	private void Awake()
	{
		useGUILayout = false;
	}
	
	private void Start()
	{
		DontDestroyOnLoad(gameObject);
		
		levelVolume = Profile.Settings.VolumeMusic;
		Mute = Profile.Settings.MusicMute;
	}
	
	private void Update()
	{
		SmoothCikl();
	}
	
	/// <summary>
	/// Плавный цикл.
	/// </summary>
	private void SmoothCikl()
	{
		if(smoothPlay)
		{
			if(volume < levelVolume)
			{
				// Fades in at one volume unit per second of the pause controller's time. For
				// example, levelVolume 0.8 is reached in about 0.8 seconds.
				volume += ControllerGamePause.deltaTime;
				if(volume >= levelVolume)
				{
					volume = levelVolume;	
				};
				audio.volume = volume;
			};
		}else
		{
			if(volume > 0)
			{
				// Fades out twice as fast as it fades in, so 0.8 drops to zero in about 0.4
				// seconds.
				volume -= ControllerGamePause.deltaTime*2;
				if(volume <= 0)
				{
					volume = 0;
					if(IsGameMusic && !noSaveTime)
					{		
						setTime = audio.time;
						oldMusic = GetPlaying;
					};
					if(replace != MusicList.None)
					{
						Play(replace);					
						// smoothPlay is false in this branch, so the toggle starts a fade-in of
						// the queued theme.
						smoothPlay = !smoothPlay;
						replace = MusicList.None;
					};
				};
				audio.volume = volume;
			};
		};
	}
	
	/// <summary>
	/// Проверить время
	/// </summary>
	private void TimeEnd()
	{
		// Sets timeOver once a game theme is playing, the game is not paused, and 15 or fewer
		// seconds are left at zero minutes. It clears timeOver once more than 15 seconds are left.
		if(IsGameMusic && !ControllerGamePause.Pause)
		{
			if(timeOver && SceneLevels.thisLink.timeSecondsToEnd > 15)
			{
				timeOverMusicReplace = false;
				timeOver = false;
			};
			
			if(!timeOver && SceneLevels.thisLink.timeMinutesToEnd == 0 && SceneLevels.thisLink.timeSecondsToEnd <= 15)
			{
				timeOver = true;
			};
			
			if(timeOver && !timeOverMusicReplace)
			{
				timeOverMusicReplace = true;
			};
		};
	}
	    
    /// <summary>
    /// Плавное воспроизведение.
    /// </summary>
    /// <param name="music">Music.</param>
    public static void PlaySmooth(MusicList music)
    {
        instance.volume = 0;
        instance.audio.volume = 0;
        // Play stores the previous theme in oldMusic before switching. The check below therefore
        // resumes from setTime only when a game theme is requested again right after itself.
        Play(music);
        instance.smoothPlay = true;
        if(IsGameMusic && music == oldMusic)
        {
            instance.audio.time = setTime;
        };
    }

    /// <summary>
    /// Продолжить воспроизведение предуждушей темы.
    /// </summary>
    public static void PlayResume()
    {
        // Needs both a saved theme and a saved position. It uses them once and then clears them.
        if(oldMusic != MusicList.None && setTime > 0)
        {
            instance.smoothPlay = true;
            instance.getMusicTipe = oldMusic;
            instance.audio.clip = GetAudioClip(oldMusic);
            instance.audio.Play();
            instance.audio.time = setTime;
            setTime = 0;
            oldMusic = MusicList.None;
        };
    }
	
	/// <summary>
	/// Заменить музыку.
	/// </summary>
	/// <param name="music">Music.</param>
	public static void PlayReplace(MusicList music)
	{
		// Starts a fade-out; SmoothCikl swaps to the queued theme when the volume reaches zero.
		instance.smoothPlay = false;
		instance.replace = music;
	}
	
	public static void PlayStopSmooth()
	{
		noSaveTime = false;
		instance.smoothPlay = false;
		instance.replace = MusicList.None;
	}
	
	public static void PlayStopSmooth(bool notSaveTime)
	{
		noSaveTime = notSaveTime;
		instance.smoothPlay = false;
		instance.replace = MusicList.None;
	}

    /// <summary>
    /// Воспроизведение музыки.
    /// </summary>
    /// <param name="music">Music.</param>
    public static void Play(MusicList music)
    {
		if(music != MusicList.None)
		{
			// Records the outgoing theme before the clip changes.
			oldMusic = instance.getMusicTipe;
			instance.getMusicTipe = music;			
            instance.audio.clip = GetAudioClip(music);
            ResetOldTime(music);
            instance.audio.Play();
			noSaveTime = false;
		};
    }
	
	private static void ResetOldTime(MusicList music)
	{
		if(music == MusicList.MenuMusic)
		{
			setTime = 0;
			oldMusic = MusicList.None;
		};
    }
	
	
	/// <summary>
	/// Устновить громкость для музыки.
	/// </summary>
	/// <value>The set volume.</value>
	public static float SetVolume
	{
		set
		{
			// Values outside 0 to 1 are ignored. Otherwise the fade target and the current volume
			// both jump to the value.
			if(value <= 1.0f && value >= 0.0f)
			{
                instance.levelVolume = value;
                instance.volume = value;
				instance.audio.volume = value;
			};
		}
	}
	
	
	public static float SetTime
	{
		set
		{
			instance.audio.time = value;
		}
	}

    /// <summary>
    /// Сопоставить сценарий аудио клип.
    /// </summary>
    /// <returns>The audio clip.</returns>
    /// <param name="music">Music.</param>
    private static AudioClip GetAudioClip(MusicList music)
    {
        if(music == MusicList.MenuMusic)
        {
            return ControllerMusic.thisLink.MenuMusic;
        }else
        if(music == MusicList.Music2)
        {
            return ControllerMusic.thisLink.Music2;
        }else
        if(music == MusicList.Music3)
        {
            return ControllerMusic.thisLink.Music3;
        }
        // Any value other than the three listed themes yields no clip.
        return null;
    }
	
	
	private static bool IsGameMusic
	{
		get
		{
			// Every value except MenuMusic, None included, counts as game music.
			if(GetPlaying == MusicList.MenuMusic)
			{
				return false;
			}
			return true;
		}
	}

    public static bool Mute
    {
        set { instance.audio.mute = value; }
    }
}
