/*
 * Runs the iOS main menu with two buttons: one loads level select, the other shows the options
 * button. Before the scene loads, BlockAll hides the options and locks both buttons. The static
 * UpdatePanel unlocks them through the instance that Awake stores.
 */
using UnityEngine;

public class Menu_iOS : MonoBehaviour
{
	public PanelButton[] listButtoms;
	private static Menu_iOS _this;
	
	void Awake()
	{
		_this = this;
		useGUILayout = false;
	}
	
	private void Start()
	{
		if(Music.GetPlaying != MusicList.MenuMusic)
		{
			Music.PlaySmooth(MusicList.MenuMusic);
		};
		
		listButtoms[0].Click_Buttom += ClickButtomSelectLevel;
		listButtoms[1].Click_Buttom += ClickButtomOptions;
	}

	private void ClickButtomSelectLevel(System.Object obj)
	{
		ControllerScenes.LoadScene(ControllerScenes.SceneNameSelectLevel, false);
		
		// Locks the menu after the load request, so no second tap starts another load.
		BlockAll();
	}

	private void ClickButtomOptions(System.Object obj)
	{
		ButOptions_iOS.Show();
	}

	private void BlockAll()
	{
		// Hides the options first, so they do not stay open over a locked menu.
		ButOptions_iOS.Hide();
		foreach(PanelButton panelButton in listButtoms)
		{
			panelButton.blocked = true;
		};
	}
	
	private void UpdatePanel(System.Object obj)
	{
		UpdatePanel();
	}
	
	public static void UpdatePanel()
	{
		if(_this != null)
		{
			foreach(PanelButton panelButton in _this.listButtoms)
			{
				panelButton.blocked = false;
			};
		}
	}
}
