/*
 * Holds the scene-wide controllers of a level: clip and prefab registries reached through static
 * links, a pause switch with its own frame delta, the scene and level loading flow, and the level
 * countdown. Most classes store themselves in a static field in Awake so other scripts can call
 * them without a reference. Level loads happen in two phases: LevelRestart, LevelNext and
 * LoadScene only set flags and start PanelCloseBack closing, and ControllerScenes.Update performs
 * the load on a later frame once that panel stops playing. ControllerTime keeps the remaining time
 * in SceneLevels.thisLink and redraws it through a My3DGuiNumber on the same object.
 */
using UnityEngine;

public class ControllerAudio : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so other scripts can reach the clips from their Start onward.
	/// </summary>
	public static ControllerAudio thisLink;
	
	public AudioClip clipArrowAdd;
	public AudioClip clipArrowEnd;
	public AudioClip clipTeleportIn;
	public AudioClip clipClickButton;
	public AudioClip clipEnemyAttack;
	public AudioClip clipEnemyFall;
	public AudioClip clipTeleportExit;
	
	public AudioClip clipTimeBeep;
	public AudioClip clipRating;
	public AudioClip clipCoin;
	
	public AudioClip clipInHome;
	public AudioClip clipGameOver;
	public AudioClip clipWin;
	
	
	public AudioClip[] clipsSheepFun;
	public AudioClip[] clipsSheepCry;
	
	void Awake () {
		useGUILayout = false;
		thisLink = this;
	} 
}
public class ControllerGamePause : MonoBehaviour {
	private static bool pause;
	private static float _deltaTime;
	
	private float ltime;
	private float dtime;
	
	/// <summary>
	/// Statics survive scene loads, so Awake resets them; setting Pause to false also restores
	/// timeScale to 1.
	/// </summary>
	void Awake () {
		_deltaTime = 0;
		Pause = false;
			
		useGUILayout = false;
	} 
	/// <summary>
	/// Measures real time between frames, independent of Time.timeScale, so deltaTime still has a
	/// value while the game is paused.
	/// </summary>
	void Update () {
		dtime = Time.realtimeSinceStartup-ltime;
		ltime = Time.realtimeSinceStartup;
		_deltaTime = dtime;
	}
	/// <summary>
	/// When paused, timeScale is 0 and Time.deltaTime is 0, so the measured real-time delta is
	/// returned instead; unpaused, the normal scaled delta is used.
	/// </summary>
	public static float deltaTime {get {if (pause) return _deltaTime; else return Time.deltaTime;}}
	
	public static bool Pause {
		get {
			return pause;
		}
		set {
			// A timeScale of 0 stops everything driven by Time.deltaTime; only code that reads
			// ControllerGamePause.deltaTime or real time keeps moving.
			if (value) Time.timeScale = 0; else Time.timeScale = 1;
			pause = value;
		}
	}
}
public class ControllerMusic : MonoBehaviour {
	public AudioClip MenuMusic;
	public AudioClip Music2;
	public AudioClip Music3;

	public static ControllerMusic thisLink;
	
	void Awake () {
		thisLink = this;
		
		useGUILayout = false;
	} 
}
public class ControllerObjectLoad : MonoBehaviour {
	public static ControllerObjectLoad thisLink;
	
	public Object plasma1;
	public Object plasma2;
	
	public Object arrowLight;
	public Object arrowClick;
	public Object arrowClickDel;
	
	public Object laser;
	public Object laserExplore;
	public Object laserFire;
	
	public Object mineExp;
	
	public Object teleportIn;
	public Object nomber3D;
	
	public Object fxBlaster;
	public Object fxExplorerBoss;

	public GameObject CharacterShadow;
	public GameObject FXParticleSheepDead;
	
	/// <summary>
	/// Static copies filled in Awake so other scripts can instantiate these without a reference;
	/// Numbers, fontBlack and the two GameObject fields have no static copy and are reached through
	/// thisLink.
	/// </summary>
	public static Object Plasma1;
	public static Object Plasma2;
	
	public static Object ArrowLight;
	public static Object ArrowClick;
	public static Object ArrowClickDel;
	
	public static Object Laser;
	public static Object LaserExplore;
	public static Object LaserFire;
	
	public static Object MineExp;
	
	public static Object TeleportIn;
	public static Object Nomber3D;
	
	public static Object FxBlaster;
	public static Object FxExplorerBoss;
	
	public Object[] Numbers = new Object[10];

	public Material fontBlack;
	
	void Awake () {
		thisLink = this;
	
		Plasma1 = plasma1;
		Plasma2 = plasma2;
		
		ArrowLight = arrowLight;
		ArrowClick = arrowClick;
		ArrowClickDel = arrowClickDel;
		
		Laser = laser;
		LaserFire = laserFire;
		LaserExplore = laserExplore;
		
		MineExp = mineExp;

		TeleportIn = teleportIn;
		Nomber3D = nomber3D;
		
		FxBlaster = fxBlaster;
		FxExplorerBoss = fxExplorerBoss;
		
		useGUILayout = false;
	} 
}
public class ControllerScenes : MonoBehaviour {
	/// <summary>
	/// Names passed to Application.LoadLevel; they must match scene names included in the build.
	/// </summary>
	public static string SceneNameMenu = "Menu";
	public static string SceneNameSelectLevel = "SelectLevels";
	public static string SceneNameFinishGame = "FinishGame";
	public static string SceneNamePlayLevels = "Levels";
	public static string SceneNameNagScreen = "Nagscreen";
	public static string SceneNameFinal = "Final";
	
	public GameObject helpLevel1;
	public GameObject helpLevel2;
	
	private GameObject helpGO;
	
	public static bool GameModePlay;
	
	/// <summary>
	/// Pending in-scene level load. loading marks it, and loadingLevel is the level index, shown to
	/// the player as loadingLevel+1. resetDisplay also unpauses and unblocks the in-game panels.
	/// stadiaNextLevel adds level music and background regeneration for LevelNext.
	/// </summary>
	static bool loading;
	static bool resetDisplay;
	static bool stadiaNextLevel;
	static int loadingLevel;
	
	/// <summary>
	/// Pending full scene switch requested by LoadScene and carried out by LoadSceneCikl.
	/// </summary>
	static bool levelLoad;
	static string levelLoadN;
	
	static ControllerScenes _this;
	
	void Awake () {
		useGUILayout = false;
		 
		loading = false;
		_this = this;
	}
	void Update () {
		// Scene switches are checked first; both they and level loads wait until the
		// PanelCloseBack transition stops playing, so the change happens behind the closed panel.
		LoadSceneCikl();
		if (loading && !PanelCloseBack.GetPlaying) {
			// An index past MapLevel.End_level means the last level was finished. Without a nag
			// screen the game goes to the final scene, and with one it goes back to the menu. For
			// example, with End_level 29, LevelNext from index 29 gives 30 and leaves the level
			// scene.
			if (!Nagscreen.IsNagscreen && loadingLevel > MapLevel.End_level) {
				loading = false;
				Music.PlayStopSmooth();
				Application.LoadLevel(SceneNameFinal); 
			}
			else if (Nagscreen.IsNagscreen && loadingLevel > MapLevel.End_level) {
				Music.PlayStopSmooth();
				loading = false;
				Application.LoadLevel(SceneNameMenu); 
			}
			else {
				// Otherwise the level is rebuilt inside the current scene: clear the map, reset
				// the timer, swap the help object, load the map, show the level number and open
				// the panel again.
				MapLevel.ClearLevel();
				SceneLevels.ResetTime();
				LoadHelp(loadingLevel);
				MapLevel.LoadLevel(loadingLevel);
				ShowNomberLevel.SetShow(loadingLevel+1);
				PanelCloseBack.Open();
				loading = false; 
				// Unpauses right away so the reopened level runs; the block below repeats this and
				// also unblocks the in-game buttons.
				if (resetDisplay) {
					ControllerGamePause.Pause = false; 
					PanelBlackBack.SetAlpha = 0;
					Music.PlayResume();
				} 
				if (stadiaNextLevel) {
					stadiaNextLevel = false;
					SceneLevels.PlayMusicLevel();
					Background.Generate(loadingLevel); 
				}
			}
		}
		// Clears resetDisplay only after the panel transition has stopped, then unpauses and
		// unblocks the in-game buttons.
		if (resetDisplay && !PanelCloseBack.GetPlaying) {
			resetDisplay = false; 
			ControllerGamePause.Pause = false; 
			PanelBlackBack.SetAlpha = 0;
			PanelsInGameController.BlockButtom = false; 
		}
	}
	/// <summary>
	/// Destroys the previous help object first, so at most one exists; only levels 0 and 1 get
	/// help, and only when GameModePlay is set.
	/// </summary>
	void LoadHelp (int level) {
		if (helpGO != null) {
			Destroy(helpGO);
			helpGO = null;
		}
		
		if (GameModePlay) {
			if (level == 0) helpGO  = (GameObject)Instantiate(helpLevel1);
			if (level == 1) helpGO = (GameObject)Instantiate(helpLevel2);
		}
	}
	
	public static void LoadHelpLevel (int level) {
		_this.LoadHelp(level);
	}
	
	/// <summary>
	/// Reloads the current SceneSelectLevel.Level with a display reset; the load itself waits for
	/// PanelCloseBack.Close to finish.
	/// </summary>
	public static void LevelRestart () {
		loading = resetDisplay = true;
		loadingLevel = SceneSelectLevel.Level;
		PanelCloseBack.Close(); 
	}
	/// <summary>
	/// Advances SceneSelectLevel.Level before loading, so the new index can exceed
	/// MapLevel.End_level and route to the final or menu scene in Update.
	/// </summary>
	public static void LevelNext () {
		SceneSelectLevel.Level ++;
		loadingLevel = SceneSelectLevel.Level; 
		resetDisplay = loading = stadiaNextLevel = true;
		PanelCloseBack.Close();
	}
	public static void LoadScene (string name, bool stopMusic) {
		if (stopMusic) Music.PlayStopSmooth();
		levelLoad = true;
		PanelCloseBack.Close(); 
		levelLoadN = name;
	}
	
	/// <summary>
	/// Same as the two-argument overload, but passes notSaveTime on to Music.PlayStopSmooth.
	/// </summary>
	public static void LoadScene (string name, bool stopMusic, bool notSaveTime) {
		if (stopMusic) Music.PlayStopSmooth(notSaveTime);
		levelLoad = true;
		PanelCloseBack.Close(); 
		levelLoadN = name;
	}
	
	void LoadSceneCikl () {
		if (levelLoad && !PanelCloseBack.GetPlaying) {
			levelLoad = false;
			Application.LoadLevel(levelLoadN); 
			// Clears the name after use; the next LoadScene call sets a new one.
			levelLoadN = "";
		}
	}
	
	/// <summary>
	/// Zero-pads to three digits, since later checks override earlier ones: 7 gives "007", 42 gives
	/// "042" and 123 gives "123".
	/// </summary>
	public static string GetTextNomberLevel (int nomber) {
		string txt = "";
		
		if (nomber >= 100) txt = "" + nomber;
		if (nomber < 100) txt = "0" + nomber;
		if (nomber < 10) txt = "00" + nomber;
		return txt;
	}
}
public class ControllerTime : MonoBehaviour {
	public static ControllerTime thisLink;
	
	private My3DGuiNumber my3DGuiNumberTime;
	private static My3DGuiNumber staticMy3DGuiNumber;
	
	private int numberTime;
	
	/// <summary>
	/// Time accumulated toward the next one-second tick; it is set back to 0 on each tick, so any
	/// fractional overshoot is dropped.
	/// </summary>
	private float tSec;
	
	/// <summary>
	/// Set when the clock runs out, so EndTime and the time-over panel fire once; UpdateTime clears
	/// it.
	/// </summary>
	bool endTime;

	void Awake () {
		thisLink = this;
		
		my3DGuiNumberTime = GetComponent<My3DGuiNumber>();
		staticMy3DGuiNumber = my3DGuiNumberTime;
		
		useGUILayout = false;
	} 
	void Start () {
		my3DGuiNumberTime.SetNumber(GetNumberTime);
		// With infinite time, the clock digits are hidden by disabling every renderer under the
		// number object.
		if (SceneLevels.thisLink.timeInfinitely) {
			foreach (Transform t in my3DGuiNumberTime.gameObject.GetComponentsInChildren<Transform>()) {
				if (t.renderer != null) {
					t.renderer.enabled = false;
				}
			}
		}
	}
	
	void Update () {
		Timer();
	}
	void Timer () {
		if (!endTime && !SceneLevels.thisLink.timeInfinitely && !SceneLevels.thisLink.timePause) {
			// Uses scaled Time.deltaTime, so the countdown also stops while ControllerGamePause
			// holds timeScale at 0.
			tSec += Time.deltaTime;
			if (tSec >= 1f) {
				tSec = 0;
				SceneLevels.thisLink.timeSecondsToEnd --;
				// Borrows a minute when seconds drop below 0, so 2:00 becomes 1:59; at 0:00 the
				// next tick clamps to 0:00 and ends the time.
				if (SceneLevels.thisLink.timeSecondsToEnd < 0) {
					if (SceneLevels.thisLink.timeMinutesToEnd > 0) {
						SceneLevels.thisLink.timeMinutesToEnd --; 
						SceneLevels.thisLink.timeSecondsToEnd = 59;
					}
					else {
						SceneLevels.thisLink.timeSecondsToEnd = 0;
						EndTime();
					}
				}
				// Beeps on each tick that lands on 0:05 down to 0:00, six beeps in all; the tick
				// that ends the time does not beep.
				if (!endTime && SceneLevels.thisLink.timeMinutesToEnd == 0 && 
					SceneLevels.thisLink.timeSecondsToEnd <= 5 && SceneLevels.thisLink.timeSecondsToEnd >= 0) 
					Sound.Play(ControllerAudio.thisLink.clipTimeBeep);
	
				my3DGuiNumberTime.SetNumber(GetNumberTime);
			}
		}
	}
	/// <summary>
	/// Takes one second off without calling EndTime, for example 1:00 becomes 0:59 and returns
	/// true. It returns false once the clock reads 0:00, so a caller can drain the remaining time
	/// in a loop.
	/// </summary>
	public static bool DecSecond () {
		if (SceneLevels.thisLink.timeMinutesToEnd > 0 || SceneLevels.thisLink.timeSecondsToEnd > 0) {
			SceneLevels.thisLink.timeSecondsToEnd --;
			if (SceneLevels.thisLink.timeSecondsToEnd < 0) {
				if (SceneLevels.thisLink.timeMinutesToEnd > 0) {
					SceneLevels.thisLink.timeMinutesToEnd --; 
					SceneLevels.thisLink.timeSecondsToEnd = 59;
				}
				else {
					SceneLevels.thisLink.timeSecondsToEnd = 0;
				}
			}
			staticMy3DGuiNumber.SetNumber(GetNumberTime);
			return true;
		} 
		return false;
	}
	
	void EndTime () {
		endTime = true;
		PanelsInGameController.linkGo.ShowPanelTimeOver();
	}
	
	/// <summary>
	/// Minutes followed by two-digit seconds: 2:05 gives "205" and 0:42 gives "042".
	/// </summary>
	static string GetNumberTime {
		get {
			string txt;
			string toShow = "";
			if (SceneLevels.thisLink.timeSecondsToEnd < 10) toShow = "0";
			
			txt = SceneLevels.thisLink.timeMinutesToEnd.ToString() + toShow + SceneLevels.thisLink.timeSecondsToEnd.ToString();
			return txt;
		}
	}
	
	public static bool Pause {
		set {
			SceneLevels.thisLink.timePause = value;
		}
		get {
			return SceneLevels.thisLink.timePause;
		}
	}
	
	/// <summary>
	/// Writes the value straight into SceneLevels and redraws the digits, with no range check.
	/// </summary>
	public static int SetSeconds {
		set {
			SceneLevels.thisLink.timeSecondsToEnd = value;
			staticMy3DGuiNumber.SetNumber(GetNumberTime);
		}
	}
	public static int SetMinutes {
		set {
			SceneLevels.thisLink.timeMinutesToEnd = value;
			staticMy3DGuiNumber.SetNumber(GetNumberTime);
		}
	}
	/// <summary>
	/// Clears endTime so Timer counts again after the time was reset, and redraws the current
	/// value.
	/// </summary>
	public static void UpdateTime () {
		thisLink.endTime = false;
			staticMy3DGuiNumber.SetNumber(GetNumberTime);
	}
}
