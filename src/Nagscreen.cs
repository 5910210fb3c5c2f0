/*
 * Shows a nag screen with two buttons. Back returns to the menu, or quits the application when Go
 * was called with quit set. Buy opens a web page, sets GameInitializing.firstQuit and quits.
 */
using UnityEngine;

public class Nagscreen : MonoBehaviour
{
	public static bool IsNagscreen;
	
	public PanelButton back;
	public PanelButton buy;

	/// <summary>
	/// Static so the flag set in Go is still there after the nag scene loads.
	/// </summary>
	private static bool clickQuit;

	void Awake()
	{
		useGUILayout = false;
	}
	
	private void Start()
	{
		back.Click_Buttom += ClickBack;
		buy.Click_Buttom += ClickBuy;
		if(Music.GetPlaying != MusicList.MenuMusic)
		{
			Music.PlaySmooth(MusicList.MenuMusic);
		};
	}
	
	private void ClickBuy(System.Object obj)
	{
		Application.OpenURL("http://www.studio.example/");
		
		GameInitializing.firstQuit = true;
		Application.Quit();
	}
	
	private void ClickBack(System.Object obj)
	{
		if(!clickQuit)
		{
			ControllerScenes.LoadScene(ControllerScenes.SceneNameMenu, false);
		}else
		{
			Application.Quit();
		};
	}

	public static void Go(bool quit)
	{
		clickQuit = quit;
		// Loads the scene directly, without going through ControllerScenes.LoadScene.
		Application.LoadLevel(ControllerScenes.SceneNameNagScreen);
	}
}
