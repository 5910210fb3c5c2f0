/*
 * Shows one hint step on the map: a fading arrow and optional help panels at the map cell under
 * this object, activated by HelpController. Update checks the configured end conditions against
 * MapData and MyCollision; when one is met, it starts a fade-out and marks the step ended.
 * AlphaShow fades the arrow tint between 0 and 0.5, and the Show property turns all child
 * renderers on or off.
 */
using UnityEngine;

public class HelpElement : MonoBehaviour {
	public MoveTo endArrowOn = MoveTo.zero;
	public MoveTo hideArrowOn = MoveTo.zero;
	
	public Vector3 endSheepIn;
	public bool endNoArrowIn;
	
	public bool hideArrow;
	
	public HelpPanel showHelpPanel;
	public HelpPanel hideHelpPanel;
	
	public Transform arrow;
	private Transform _transform;
	
	private bool end;
	private bool activateHelp;
	private bool show;
	
	private bool start;
	
	private float alpha;
	
	private int x;
	private int z;
	
	private Material arrowMat;
	
	void Awake () {
		useGUILayout = false;
		_transform = transform;
		
		arrowMat = arrow.renderer.material;
	}
	void Start () {
		// The cell checked in MapData, taken from this object's rounded position.
		x = Mathf.RoundToInt(_transform.position.x);
		z = Mathf.RoundToInt(_transform.position.z);
		
		Show = false;
	} 
	
	void Update () {
		if (start) { 
			if (!end) {
				// A player arrow on the cell fades the hint out without ending the step;
				// endArrowOn both fades it and ends it.
				if (hideArrowOn != MoveTo.zero && Show && MapData.instance.Data(x,z) != null) 
					if (MapData.instance.Data(x,z).TagUnit == UnitTag.ArrowPlayer) { ActivateHelp = false; }
				if (endArrowOn != MoveTo.zero && MapData.instance.Data(x,z) != null) 
					if (MapData.instance.Data(x,z).TagUnit == UnitTag.ArrowPlayer) { ActivateHelp = false; end = true; }
				if (endSheepIn != Vector3.zero ) {
					Character ch = MyCollision.Scan(endSheepIn, 0.5f);
					if (ch != null) {
						ActivateHelp = false;
						end = true;
					}
				}
				if (endNoArrowIn && MapData.instance.Data(x,z) == null) {
					ActivateHelp = false;
					end = true;
				}
			}
			
			AlphaShow();
		}
	}
	private void AlphaShow () {
		if (ActivateHelp) {
			if (alpha < 0.5f) {
				// Alpha moves by 0.5 per second, so a fade in or out takes one second; renderers
				// are switched off only after the fade-out passes 0.
				alpha += Time.deltaTime/2f; alpha = alpha > 0.5f ? 0.5f : alpha;
				SetAlphaArrow = alpha;
			}
		}
		else {
			if (alpha > 0f) { 
				alpha -= Time.deltaTime/2f; if (alpha < 0 ) {alpha = 0; Show = false;} 
				SetAlphaArrow = alpha;
			}
		}
	}
	protected float SetAlphaArrow {
		set {
			arrowMat.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,value));
		}
	}
	public bool ActivateHelp {
		set {
			SetAlphaArrow = alpha;
			if (value && showHelpPanel != null) showHelpPanel.ShowFX = true;
			if (!value && hideHelpPanel != null) hideHelpPanel.ShowFX = false;
			
			activateHelp = value; if (value) {Show = value; start = value;}
		}
		get {
			return activateHelp;
		}
	}
	private bool Show {
		set {
			show = value;
			Renderer[] rs = GetComponentsInChildren<Renderer>();
			foreach (Renderer r in rs) {
				r.enabled = value;	
			}
			if (hideArrow) { 
				arrow.renderer.enabled = false;
				print ("!!!");
			}
		}
		get {
			return show;
		}
	}
	public bool IsEnd () {
		return end;
	}
	
	
		
}
