/*
 * Sends characters from this teleport to the Transform given through SetTeleportTo after a short
 * delay. UnitAction hands over a Character, which is hidden, stopped, made immortal and parked in
 * a 100-slot list with a 0.5 second timer. On each Update while any slot is busy, PauseTeleport
 * counts the timers down. When a timer hits zero it restores the character at the exit, plays the
 * exit effect and sound, and lets MapFence.FenceIsTurn choose its heading there.
 */
using UnityEngine;

//Физика телепорта

public class Teleport : MonoBehaviour, IUnit, IUnitAction {

	private const float IN_PAUSE = 0.5f;

	private bool activate = false;
	private Transform _transform;
	private Transform teleportTo;
	/// <summary>
	/// Parallel arrays: listPause[i] is the remaining delay for listMove[i], and null marks a free
	/// slot.
	/// </summary>
	private Character[] listMove = new Character[100];
	private float[] listPause = new float[100];

	public Transform SetTeleportTo {
		set {
			teleportTo = value;
		}
	}

	// Uguals the unit system
	public UnitTag TagUnit {
		get {
			return UnitTag.Teleport;
		}
	}

	void Awake () {
		useGUILayout = false;
	}

	void Start () {
		_transform = transform;
		
		int x, z;
		x = Mathf.RoundToInt ( _transform.position.x );
		z = Mathf.RoundToInt ( _transform.position.z );
		
		_transform.position = new Vector3 ( x, 0, z );
		MapData.instance.AddData ( x, z, this );
	}

	void Update () {
		if ( ControllerScenes.GameModePlay ) {
			// Spins at 15 degrees per second only in play mode; pending teleports are processed
			// either way.
			_transform.Rotate ( 0f, 15f * Time.deltaTime, 0f );
		}
		if ( activate ) {
			PauseTeleport ();
		}
	}

	// Пауза появление игрока
	void PauseTeleport () {
		bool flag = true;
		for ( int i = 0; i < 100; i++ ) {
			if ( listMove[i] != null  ) {
				// The timer equals 0 only after a later frame clamps a non-positive value, so
				// release usually takes one extra frame: with deltaTime 0.2 it goes 0.5, 0.3, 0.1,
				// -0.1, then 0.
				listPause[i] = listPause[i] > 0f ? listPause[i] -= Time.deltaTime : 0f;
				
				if ( listPause[i] == 0 ) {
					listMove[i].ShowCharacter = true;
					listMove[i].Stop = false;
					listMove[i].Immortality = false;
					// teleportTo must be assigned by now; the character is placed at its x and z
					// on the ground plane.
					listMove[i].gameObject.transform.position = new Vector3 ( teleportTo.position.x, 0f, teleportTo.position.z );
					Instantiate ( ControllerObjectLoad.TeleportIn, new Vector3 ( teleportTo.position.x, 0.5f, teleportTo.position.z ), new Quaternion () );
					Sound.Play ( ControllerAudio.thisLink.clipTeleportExit );
					MapFence.FenceIsTurn ( listMove[i] ); // Проверка движения телепорта
					listMove[i] = null;
				}
				
				// Any slot occupied during this pass keeps activate on, so it clears one frame
				// after the last release.
				flag = false;
			}
		}
		if ( flag ) {
			activate = false;
		}
	}
	
	// Добавляем в обработку паузы на появление
	void AddListTeleport ( Character move ) {		
		// Takes the first free slot; with all 100 slots busy the character is left untouched and
		// is not teleported.
		for ( int i = 0; i < 100; i++ ) {
			if ( listMove[i] == null ) {
				Instantiate ( ControllerObjectLoad.TeleportIn, new Vector3 ( _transform.position.x, 0.3f, _transform.position.z ), new Quaternion () );
				Sound.Play ( ControllerAudio.thisLink.clipTeleportIn );
				listMove[i] = move;
				listMove[i].ShowCharacter = false;
				listMove[i].Stop = true;
				listMove[i].Immortality = true;
				listPause[i] = IN_PAUSE;
				activate = true;
				return;
			}
		}
	}

	// Uguals the unit action
	public void UnitAction ( MonoBehaviour _mb ) {
		// Anything other than a Character is ignored.
		Character move = _mb as Character;
		if ( move != null ) {
			AddListTeleport (move);
		}
	}
}
