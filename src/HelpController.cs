/*
 * Runs the help elements one after another. The first is activated on the first Update; whenever
 * the current one reports IsEnd, it is deactivated and the next is activated, until the last has
 * ended. Expects at least one element.
 */
using UnityEngine;

public class HelpController : MonoBehaviour {
	public HelpElement[] helpElements;
	private int element;
	private bool end;
	private bool start;
	
	public static HelpController thisLink;
	
	void Awake () {
		useGUILayout = false;
		thisLink = this; 
	}
	
	void Update () {
		if (!start) { helpElements[element].ActivateHelp = true; start = true;}
		if (!end && helpElements[element].IsEnd()) {
			helpElements[element].ActivateHelp = false;
			if (element+1 >= helpElements.Length) end = true;
			else { element ++; helpElements[element].ActivateHelp = true; }
			
		}
	}
}
