/*
 * Runs the PC main menu. Start wires five panel buttons to scene loads or popup panels. Opening a
 * popup calls BlockAll, which locks every button and the Escape key until the static UpdatePanel
 * unlocks them and refreshes the profile name. The static thisLink lets UpdatePanel reach the live
 * menu without holding a reference.
 */
using UnityEngine;

public class MenuPC : MonoBehaviour
{	
	public PanelButton[] listButtoms;
	
	public TextMesh profileText;
	
	/// <summary>
	/// Set in Awake; UpdatePanel does nothing while this is null.
	/// </summary>
	private static MenuPC thisLink;
	private string profileName;
	/// <summary>
	/// True while a popup is open, so Escape cannot open a second exit panel on top of it.
	/// </summary>
	private bool blockAll;
	
	private void Awake()
	{
		thisLink = this;
		useGUILayout = false;
	}
	
	protected virtual void Start()
	{
		if(Music.GetPlaying != MusicList.MenuMusic)
		{
			Music.PlaySmooth(MusicList.MenuMusic);
		};
		
		// The button order is fixed: 0 select level, 1 options, 2 exit, 3 profile, 4 records, so
		// the array needs at least five entries.
		listButtoms[0].Click_Buttom += ClickButtomSelectLevel;
		listButtoms[1].Click_Buttom += ClickButtomOptions;
		listButtoms[2].Click_Buttom += ButtomExit;
		listButtoms[3].Click_Buttom += ClickButtomProfile;
		listButtoms[4].Click_Buttom += ClickButtomRecords;
		
		profileName = Profile.Name;
		profileText.text = profileName;
	}
	
	protected virtual void Update()
	{
		if(!blockAll && Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape follows the same path as the exit button; null stands for the click source.
			ButtomExit(null);
		};
	}
	
	//////////////////////////////////////////////////////////////
	/// <summary>
	/// Запуск окон
	/// </summary>
	/// <param name="obj"></param>
	
	private void ClickButtomSelectLevel(System.Object obj)
	{
		ControllerScenes.LoadScene(ControllerScenes.SceneNameSelectLevel, false);

        // Clears the name while the level-select scene loads.
        profileText.text = string.Empty;
	}
	
	private void ButtomExit(System.Object obj)
	{
        PanelExitGame panelExitGame = PanelExitGame.Add();
        // Only the exit panel gets a close handler here; the other popups stay locked until
        // something calls the static UpdatePanel.
        panelExitGame.Close_PanelStartFx += UpdatePanel;
        BlockAll();
	}
	
	private void ClickButtomOptions(System.Object obj)
	{
		PanelOptions.Add(false);
		BlockAll();
	}
	
	private void ClickButtomProfile(System.Object obj)
	{
		PanelProfile.Add();
		BlockAll();
	}
	
	private void ClickButtomRecords(System.Object obj)
	{
		PanelRecordsPC.Add();
		BlockAll();
	}
	
	/// <summary>
	/// Блокировать все кнопки меню.
	/// </summary>
	protected void BlockAll()
	{
		blockAll = true;
		foreach(PanelButton panelButton in listButtoms)
		{
			panelButton.blocked = true;
		};
	}
	
	//Обновить интерфейс когда закрывается окно
	private void UpdatePanel(System.Object obj)
	{
		UpdatePanel();
	}
	
	//Обновить интерфейс
	public static void UpdatePanel()
	{
		if(thisLink != null)
		{
			thisLink.blockAll = false;
			
			// Re-reads Profile.Name so a name changed in the profile panel shows once it closes.
			thisLink.profileName = Profile.Name;
			thisLink.profileText.text = thisLink.profileName;

			
			foreach(PanelButton panelButton in thisLink.listButtoms)
			{
				panelButton.blocked = false;
			};
		}
	}
}
