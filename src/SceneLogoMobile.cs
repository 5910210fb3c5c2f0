/*
 * Mobile version of the splash sequence, using textures assigned in the inspector. Each texture
 * shows until any key or pause seconds pass. PanelCloseBack animates the change between textures,
 * and the menu loads after the last one.
 */
using UnityEngine;

public class SceneLogoMobile : MonoBehaviour 
{
	string patch, fileName;
	
	public Texture[] listLogo;
	private int curentLogo;
	
	private bool next;
	private bool loadLevel;
	
	public float pause = 3.0f;
	
	private bool noLogo;
	
	private float time;

	void Awake()
	{
		useGUILayout = false;
	}
	
	private void Start()
	{
		SetLogo();
		
		// An empty array loads the menu straight from Update.
		if(listLogo.Length == 0)
		{
			noLogo = true;
		};
	}
	
	private void Update()
	{
		if(noLogo)
		{
			Application.LoadLevel(ControllerScenes.SceneNameMenu);
		};
		
		if(!loadLevel)
		{
			SelectLogo();
		};
	}
	
	private void SelectLogo()
	{
		if(!PanelCloseBack.GetPlaying)
		{
			if(Input.anyKeyDown)
			{
				Next();
			};

			time += Time.deltaTime;
			if(time >= pause)
			{
				time = 0;
				Next();
			};
		};
		
		if(next && !PanelCloseBack.GetPlaying)
		{
			curentLogo ++;
			// Moving past the last index means every texture has been shown.
			if(curentLogo > (listLogo.Length-1))
			{
				ControllerScenes.LoadScene(ControllerScenes.SceneNameMenu, false);
				loadLevel = true;
			}else
			{
				SetLogo();
				next = false;
				PanelCloseBack.Open();
			};
		};
	}
	
	private void Next()
	{
		// Only closes the panel when another texture follows, so the last one goes straight to the
		// menu.
		if(curentLogo < (listLogo.Length-1))
		{
			PanelCloseBack.Close();
		};

		next = true;
		time = 0;		
	}
	
	private void SetLogo()
	{
		// Skips an index out of range or an empty slot.
		if((listLogo.Length-1) >= curentLogo && listLogo[curentLogo] != null)
		{
			renderer.material.mainTexture = listLogo[curentLogo];
		};
	}
}
