/*
 * Moves two eye sprites toward target transforms. Every one to three seconds, both targets get the
 * same random offset from the eyes' start positions. A click or tap turns them toward the picked
 * point and holds that for two seconds.
 */
using UnityEngine;

public class MenuSheepEyes : MonoBehaviour {
	public Transform[] eyeTarget;
	public Transform[] eyeSprite;
	
	public float distanceMoveEye;
	
	private float time;
	
	private Vector3[] startPos = new Vector3[2];
	
	void Start () {
		time = Random.Range(1f,3f);
		startPos[0] = eyeSprite[0].position;
		startPos[1] = eyeSprite[1].position;
		
		MoveEye();
	}
	
	void Update () {
		MoveEyes();
		SmothMove();
		MoveEyesToPicked();
	}
	void MoveEyes () {
		time -= Time.deltaTime;
		if (time <= 0) {
			time = Random.Range(1f,3f);
			MoveEye();
		}
	}
	void SmothMove () {
		for (int i=0; i<2;i++) {
			// Covers 10*deltaTime of the remaining gap each frame, so the eyes ease toward their
			// targets.
			eyeSprite[i].position = Vector3.Lerp(eyeSprite[i].position,eyeTarget[i].position,10*Time.deltaTime);
		}
	}
	void MoveEye () {
		float ang = Random.Range(0f,360f);
		float mov = Random.Range(0,distanceMoveEye);
		for (int i=0; i<2;i++) {
			eyeTarget[i].position = startPos[i];
			eyeTarget[i].eulerAngles = new Vector3(0,0,ang);
			eyeTarget[i].Translate(mov,0,0);
		}
	}
	void MoveEyesToPicked () {
		if (ControllerInput.Pick) {
			for (int i=0; i<2;i++) {
				eyeTarget[i].position = startPos[i];
				eyeTarget[i].LookAt(ControllerInput.PickIn);
				eyeTarget[i].Translate(0,0,distanceMoveEye);
			}
			time = 2;
		}
	}
}
