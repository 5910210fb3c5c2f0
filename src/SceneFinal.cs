/*
 * Plays a timed final sequence and then returns to the menu. stadia moves one stage at a time, and
 * time restarts at each step. The night sound plays at once, the UFO sound after 2 seconds, black1
 * hides after 5 more and black2 shows after another 5. The animation then plays once with the
 * pixels shown, and the menu loads 3 seconds later.
 */
using UnityEngine;

public class SceneFinal : MonoBehaviour 
{
	public AudioClip clipNight;
	public AudioClip clipUfo;
	
	public Transform black1;
	public Transform black2;
	
	public Transform pixel1;
	public Transform pixel2;
	public Transform pixel3;
	
	private int stadia;
	private float time;
	
	void Update()
	{
		time += Time.deltaTime;
		
		if(stadia == 0)
		{
			// Stage 0 moves straight to 1 in the first frame.
			stadia ++;
			time = 0;
			
			Sound.Play(clipNight);
		};
		
		if(stadia == 1 && time >= 2.0f)
		{
			time = 0;
			stadia ++;
			
			Sound.Play(clipUfo);
		};
		
		if(stadia == 2 && time >= 5.0f)
		{
			time = 0;
			stadia ++;
			
			black1.renderer.enabled = false;
		};
		
		if(stadia == 3 && time >= 5.0f)
		{
			time = 0;
			// The checks run in order, so stage 4 runs in this same frame.
			stadia ++;
			
			black2.renderer.enabled = true;
		};
		
		if(stadia == 4)
		{
			time = 0;
			stadia ++;
			
			animation.Stop();
			animation.wrapMode = WrapMode.Once;
			animation.Play();
			
			pixel1.renderer.enabled = true;
			pixel2.renderer.enabled = true;
			pixel3.renderer.enabled = true;
		};
		
		if(stadia == 5 && time >= 3.0f)
		{
			time = 0;
			// Stage 6 matches no branch, so the sequence stops after the load request.
			stadia ++;
			
			ControllerScenes.LoadScene(ControllerScenes.SceneNameMenu, false);
		};
	}
}
