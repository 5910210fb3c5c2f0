/*
 * Exit confirmation panel: Start dims the background to 0.25 and wires button 0 to quit the
 * application and button 1 to slide the panel away and clear the dimming; Add creates it under the
 * main camera from the controller's prefab.
 */
using UnityEngine;

public class PanelExitGame : Panel {

    #region Display

    protected override void Start()
    {
        base.Start();
        listButtoms[0].Click_Buttom += new MyEventHandler(Yes);
        listButtoms[1].Click_Buttom += new MyEventHandler(No);
        PanelBlackBack.SetAlpha = 0.25f;
    }

    #endregion


    #region On Click

    private void Yes(object obj)
    {
        Application.Quit();
    }

    private void No(object obj)
    {
        Hide();
        PanelBlackBack.SetAlpha = 0f;
    }

    #endregion


    #region Static

    /// <summary>
    /// Добавить окно
    /// </summary>
	public static PanelExitGame Add()
    {
        return (PanelExitGame)PanelExitGame.LoadPanel(PanelsController._this.panelExitGame);
    }

    #endregion
}
