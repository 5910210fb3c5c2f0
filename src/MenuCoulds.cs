/*
 * Drifts this object left at 0.025 units per second and wraps it from x -1.5 back to 1.5, one loop
 * every 120 seconds.
 */
using UnityEngine;

public class MenuCoulds : MonoBehaviour {
	private Transform _transform;
	
	void Start () {
		_transform = transform;	
	}
	
	void Update () {
		_transform.position = new Vector3(_transform.position.x - 0.025f*Time.deltaTime, _transform.position.y, _transform.position.z);
		if (_transform.position.x < -1.5f) _transform.position = new Vector3(1.5f, _transform.position.y, _transform.position.z);
	}
}
