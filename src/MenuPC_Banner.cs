/*
 * Adds a sixth button (index 5) to the PC menu that opens PanelTorranex and locks the menu like
 * the other popups.
 */
using UnityEngine;

public class MenuPC_Banner : MenuPC
{
	protected override void Start()
	{
		// Base Start must run first so buttons 0 to 4 keep their handlers.
		base.Start();
		
		listButtoms[5].Click_Buttom += ClickButtomTorranex;
	}
	
	private void ClickButtomTorranex(System.Object obj)
	{
		PanelTorranex.Add();
		BlockAll();
	}
}
