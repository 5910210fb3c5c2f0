/*
 * Exposes one frame of pointer state through static properties shared by the mouse and touch
 * subclasses. Whichever controller is in the scene writes the same fields that other scripts read.
 * Each subclass clears and refills the click flags every Update, and updates PickIn with the point
 * hit by a ray from the main camera.
 */
using UnityEngine;

public class ControllerInput : MonoBehaviour {
	protected Ray ray;
	protected RaycastHit hit;
	protected Camera cam;
	
	protected static bool _pickEnd; 
	protected static bool _picking;
	protected static bool _pick;
	
	protected static Vector3 _pickIn;

	void Awake () {
		useGUILayout = false;
	} 
	
	public static bool Picking {get {return _picking;}}
	public static bool Pick {get {return _pick;}}
	public static bool PickEnd {get {return _pickEnd;}}
	public static Vector3 PickIn {get {return _pickIn;}}
	/// <summary>
	/// Rounded world coordinates of the last hit point, the same rounding HelpElement uses for map
	/// cells; 2.6 gives 3.
	/// </summary>
	public static int X {get {return Mathf.RoundToInt(_pickIn.x);}}
	public static int Z {get {return Mathf.RoundToInt(_pickIn.z);}}
}

public class ControllerMouse : ControllerInput {
	void Start () {
		cam = Camera.main;
	}
	
	void Update () {
		ReturnClick();
		ray = cam.ScreenPointToRay (Input.mousePosition);
		// PickIn changes only on a hit within 1000 units, so it keeps the previous point
		// otherwise.
		if (Physics.Raycast (ray, out hit, 1000)) {
			_pickIn = hit.point;
		}
	}
	static void ReturnClick () {
		_pickEnd = _picking = _pick = false;
		if (Input.GetMouseButtonDown(0)) _pick = true;
		if (Input.GetMouseButtonUp(0)) _pickEnd = true;
		// Picking is true on every frame the button is held, including the press frame.
		if (Input.GetMouseButton(0)) _picking = true;
	}
}
public class ControllerTouch : ControllerInput {
	private static Touch touch;
	private static bool touchTrue;
	
	private static bool _clickOnButtom;
	
	void Awake () {
		useGUILayout = false;
	} 
	
	void Start () {
		cam = Camera.main;
	}
	void Update () {
		touchTrue = _clickOnButtom = false;
		if (Input.touches.Length >= 1) { touch = Input.touches[0]; touchTrue = true; }
		 
		ReturnClick();
		if (touchTrue) {
			ray = cam.ScreenPointToRay (Input.touches[0].position);
			if (Physics.Raycast (ray, out hit, 1000)) {
				_pickIn = hit.point;
				// Anything hit that is not tagged ColFloor is treated as a button press.
				if (hit.transform.tag != "ColFloor") { _clickOnButtom = true; TouchInButton(hit.transform.gameObject); } 
			}
		}
		// Clears the flags again so a tap on a button is not also seen as a pick; the first
		// ReturnClick had to set Pick so TouchInButton could see it.
		if (_clickOnButtom) ReturnClick();
	}
	void TouchInButton (GameObject go) {
		if (Pick) {
			MonoBehaviour mb = go.GetComponent<MonoBehaviour>();
			PanelButton button = mb as PanelButton;
			if (button != null) button.OnMouseDown();
		}
	}
	static void ReturnClick () {
		_pickEnd = _picking = _pick = false;
		if (touchTrue && !_clickOnButtom) {
			if (touch.phase == TouchPhase.Began) _pick = true;
			if (touch.phase == TouchPhase.Ended) _pickEnd = true;
			// Only the first touch counts, and a Stationary touch sets none of the flags.
			if (touch.phase == TouchPhase.Moved) _picking = true;
		}
	}
}
