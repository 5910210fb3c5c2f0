/*
 * Shows splash images one after another and then loads the menu. Start collects logo1.jpg to
 * logo10.jpg from a Logo folder under the data path and waits for the first one. Each image
 * advances on any key or after pause seconds. PanelCloseBack's close and open animation runs
 * between images, and updates wait while it plays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class SceneLogo : MonoBehaviour 
{
	string patch, fileName;
	
	private List<WWW> listLogo = new List<WWW>();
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
	
	private IEnumerator Start()
	{
		patch = Application.dataPath + "/Logo/";
		
		for(int i = 1; i< 11; ++ i)
		{
			fileName = "logo" + i + ".jpg";
			if(File.Exists(patch + fileName))
			{
				// Only files that exist are queued, so the numbering may have gaps.
				listLogo.Add(new WWW("file://"+patch+fileName));
			};
		};
		
		// Waits only for the first image.
		if(listLogo.Count > 0) yield return listLogo[0];
		SetLogo();
		
		if(listLogo.Count == 0)
		{
			noLogo = true;
		};
	}
	
	private void Update()
	{
		if(noLogo)
		{
			// With no images found, the menu loads directly.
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
			// With 3 images, Next after the third makes this 3, which is greater than 2, so the
			// menu loads.
			if(curentLogo > (listLogo.Count-1))
			{
                ControllerScenes.LoadScene(ControllerScenes.SceneNameMenu, false);
				// Stops all further logo handling.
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
		// The close animation is skipped on the last image, so the menu loads without it.
		if(curentLogo < (listLogo.Count-1))
		{
			PanelCloseBack.Close();
		};

		next = true;
		time = 0;		
	}
	
	private void SetLogo()
	{
		if((listLogo.Count-1) >= curentLogo && listLogo[curentLogo] != null)
		{
			renderer.material.mainTexture = listLogo[curentLogo].texture;
		};
	}
}
