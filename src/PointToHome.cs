/*
 * Bobs an arrow up to one unit above its start height and back while turning it to face the main
 * camera, and destroys the whole object after four seconds. At 2 units per second, one full bob
 * takes about one second.
 */
using UnityEngine;

public class PointToHome : MonoBehaviour {
	private float animStartY;
	private float animY;
	private bool animTo;
	
	public Transform arrow;
	private Transform cam;
	private Transform _transform;
	
	void Start () {
		animStartY = arrow.localPosition.y;
		cam = Camera.mainCamera.transform;
		_transform = transform;
		Destroy(gameObject, 4f);
	}
	
	void Update () {
		ArrowCikl();
	}
	private void ArrowCikl () {
		float animTime = 1;
		
		arrow.LookAt(cam);
		
		if (!animTo) {
			animY += animTime * 2 * Time.deltaTime;
			arrow.localPosition = new Vector3(arrow.localPosition.x, animStartY + animY, arrow.localPosition.z);
			if (animY > animTime) animTo = !animTo;
		}
		else {
			animY -= animTime * 2 * Time.deltaTime;
			arrow.localPosition = new Vector3(arrow.localPosition.x, animStartY + animY, arrow.localPosition.z);
			if (animY <= 0) animTo = !animTo;
		}
	}
}
