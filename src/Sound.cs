/*
 * Plays one-shot sound effects through a lazily created AudioSource. Each clip remembers the real
 * time it last played. A repeat within the pause window is dropped, so the same clip cannot stack
 * in one moment. Volume and mute come from the profile in Start and can be changed by the static
 * setters.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Управление звуком.
/// </summary>
public class Sound : MonoBehaviour
{
	/// <summary>
	/// Static copy of the last accepted volume, returned by GetVolume.
	/// </summary>
	private static float volume;
	private static Sound _instance;
	/// <summary>
	/// Last real time each clip was played; it is updated only when the clip actually plays.
	/// </summary>
	private Dictionary<AudioClip, float> pauseSound = new Dictionary<AudioClip, float>();
	
	/// <summary>
	/// Instancei.
	/// </summary>
	private static Sound instance
	{
		get 
		{
			if (_instance == null) 
			{
				GameObject go = new GameObject ("Sound");
				_instance = go.AddComponent<Sound> ();
				go.AddComponent<AudioSource>();
			}
			return _instance;
		}		
	}
	
	
	private void Awake()
	{
		useGUILayout = false;
	}
	
	private void Start()
	{
		volume = Profile.Settings.VolumeSound;
		audio.volume = volume;
		Mute = Profile.Settings.SoundMute;
	}
	
	/// <summary>
	/// Сделать звук.
	/// </summary>
	/// <param name="clip">Clip.</param>
	public static void Play(AudioClip clip)
	{
		Play(clip, 0.1f);
	}
	
	/// <summary>
	/// Воспроизведение случайнрого звука в массиве
	/// </summary>
	public static void Play(AudioClip[] clips)
	{	
		// The integer Range excludes its maximum, so every index from 0 to Length - 1 can be
		// picked.
		int rand = Random.Range(0, clips.Length);
		Play(clips[rand], 0.1f);
	
	}
	
	/// <summary>
	/// Сделать звук.
	/// </summary>
	/// <param name="clip">Clip.</param>
	public static void Play(AudioClip clip, float pause)
	{
		bool play = false;
		if(instance.pauseSound.ContainsKey(clip))
		{
            // Uses realtimeSinceStartup, so pausing or time scale does not stretch the window.
            // With a 0.1 pause, a clip played at 10.00 is skipped at 10.05 and plays at 10.20.
            if (Time.realtimeSinceStartup > (instance.pauseSound[clip] + pause))
            {
				play = true;
				// The entry is removed here and added again below with the new time.
				instance.pauseSound.Remove(clip);	
			};
		}else
		{
			play = true;	
		};
		
		
		if(play == true)
		{
			if(instance.pauseSound.ContainsKey(clip)==false)
			{
				instance.pauseSound.Add(clip, Time.realtimeSinceStartup);	
			}else
			{ 
				instance.pauseSound[clip] = Time.realtimeSinceStartup; 	
			};
			
			instance.audio.PlayOneShot(clip);	
		};
	}
	
	/// <summary>
	/// Установить громкость звука.
	/// </summary>
	/// <value>The set volume.</value>
	public static float SetVolume
	{
		set
		{	
            // Values outside 0 to 1 are ignored, and the stored volume stays unchanged.
            if (value <= 1.0f && value >= 0)
			{
				instance.audio.volume = value;	
				volume = value;
			};
		}
	}

    public static float GetVolume
    {
        get
        {
            return volume;
        }
    }

    public static bool Mute
    {
        set { instance.audio.mute = value; }
    }
}
