/*
 * Rocks this object about z between -3 and 3 degrees at 0.5 degrees per second, one full swing
 * every 12 seconds.
 */
using UnityEngine;

public class MenuTitle : MonoBehaviour {
	bool to;
	
	Transform _transform;
	
	float angle;
	
	void Start () {
		_transform = transform;
	}
	
	void Update () {
		if (!to) angle += Time.deltaTime/2;
		else angle -= Time.deltaTime/2;
		if (angle > 3) { to = !to; angle = 3;}
		if (angle < -3) { to = !to; angle = -3;}
		
		_transform.eulerAngles = new Vector3(0,180,angle);
	}
}
