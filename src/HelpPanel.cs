/*
 * Fades a help panel's child renderers in to a 0.5 tint alpha and back out, at 0.5 per second.
 * ShowFX sets the fade direction and enables the renderers when showing. Update steps the fade and
 * disables the renderers once it drops below 0.
 */
using UnityEngine;

public class HelpPanel : MonoBehaviour {
	private float alpha;
	private bool show;
	public bool startShow;
	
	void Awake () {
		useGUILayout = false;
	}
	void Start () {
		Show = false;
		if (startShow) ShowFX = true;
	}
	void Update () {
		if (show) {
			if (alpha < 0.5f) {
				alpha += Time.deltaTime/2f; alpha = alpha > 0.5f ? 0.5f : alpha;
				Alpha = alpha;
			}
		}
		else {
			if (alpha > 0f) { 
				alpha -= Time.deltaTime/2f; if (alpha < 0 ) {alpha = 0; Show = false;} 
				Alpha = alpha;
			}
		}
	}
	private float Alpha {
		set {
			Renderer[] rs = GetComponentsInChildren<Renderer>();
			foreach (Renderer r in rs) {
				r.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,value));
			}
		}
	}
	
	public bool ShowFX {
		set {
			show = value;
			Alpha = alpha;
			if (value) Show = value;
			
		}
	}
	public bool Show {
		set {
			Renderer[] rs = GetComponentsInChildren<Renderer>();
			foreach (Renderer r in rs) {
				r.enabled = value;	
			}
		}
	}
	
		
}
