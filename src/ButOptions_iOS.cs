/*
 * Drives the sound and music toggle buttons of an options popup. Start hooks both buttons' click
 * events, loads the saved mute flags from Profile.Settings into the properties that swap each
 * button's mesh, and records the buttons' resting positions. Each click flips its flag and writes
 * it to the settings and to Music or Sound. Show is reached statically through the instance stored
 * in Awake. If the buttons are hidden, it collapses them to the origin and unblocks them so Update
 * slides them back; if they are already showing, it hides them.
 */
using UnityEngine;

public class ButOptions_iOS : MonoBehaviour {

	public PanelButton butSound;
	public PanelButton butMusic;

	public Mesh mSoundOn;
	public Mesh mSoundOff;
	public Mesh mMusicOn;
	public Mesh mMusicOff;
	
	private static ButOptions_iOS _this;
	
	private bool showing;
	
	private static bool soundPlaying;
	private static bool musicPlaying;
	
	private Vector3 oldLPosSound;
	private Vector3 oldLPosMusic;
	
	
	void Awake () {
		_this = this;
	}
	
	void Start () {
		butMusic.Click_Buttom += new MyEventHandler(ClickMusic);
		butSound.Click_Buttom += new MyEventHandler(ClickSound);

		SoundPlaying = Profile.Settings.SoundMute;
		MusicPlaying = Profile.Settings.MusicMute;

 		oldLPosSound = butSound.LocalPos;
		oldLPosMusic = butMusic.LocalPos;
	}
	private void ClickMusic (object obj) {
		bool b = !MusicPlaying;
		Profile.Settings.MusicMute = b;
		MusicPlaying = b;
		Music.Mute = b;
	}
	private void ClickSound (object obj) {
		bool b =  !SoundPlaying;
		SoundPlaying = b;
		Profile.Settings.SoundMute = b;
		Sound.Mute = b;
	}
	/// <summary>
	/// A true value shows the Off mesh and false shows the On mesh; the setter writes the mesh
	/// every time, so the assignment in Start also matches the icon to the loaded setting.
	/// </summary>
	private bool SoundPlaying {
		set {
			soundPlaying = value;
			if (soundPlaying) {
				butSound.gameObject.GetComponent<MeshFilter>().mesh = mSoundOff;
			}
			else {
				butSound.gameObject.GetComponent<MeshFilter>().mesh = mSoundOn;
			}
			
		}
		get {
			return soundPlaying;
		}
	}
	private bool MusicPlaying {
		set {
			musicPlaying = value;
			if (musicPlaying) {
				butMusic.gameObject.GetComponent<MeshFilter>().mesh = mMusicOff;
			}
			else {
				butMusic.gameObject.GetComponent<MeshFilter>().mesh = mMusicOn;
			}
		}
		get {
			return musicPlaying;
		}
	}
	void Update () {
		if (showing) {
			// Uses the pause-aware delta so the slide still runs while Time.timeScale is 0; each
			// frame closes 3*delta of the remaining gap, easing out toward the stored position.
			butMusic.LocalPos = Vector3.Lerp(butMusic.LocalPos,oldLPosMusic,3f*ControllerGamePause.deltaTime);
			butSound.LocalPos = Vector3.Lerp(butSound.LocalPos,oldLPosSound,3f*ControllerGamePause.deltaTime);
		}
	}
	public static void Show () {
		if (!_this.showing) {
			_this.butSound.LocalPos = new Vector3(0,0,_this.oldLPosSound.z);
			_this.butMusic.LocalPos = new Vector3(0,0,_this.oldLPosMusic.z);
			
			_this.showing = true;
			_this.butMusic.blocked = false;
			_this.butSound.blocked = false;  
		}
		else { Hide(); }
	}
	public static void Hide () {
		_this.showing = false;
		_this.butMusic.blocked = true;
		_this.butSound.blocked = true;	
	}
}
