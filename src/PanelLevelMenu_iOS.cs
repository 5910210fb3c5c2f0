/*
 * iOS pause menu inside a level: it pauses the game, dims the background and binds select-level,
 * settings and resume. Settings opens ButOptions_iOS instead of the base handler, and Escape
 * resumes only when GetPanelMoveY is under 0.05.
 */
using UnityEngine;

public class PanelLevelMenu_iOS : PanelInGame
{
    protected override void Start()
    {
        base.Start();
        listButtoms[0].Click_Buttom += ClickButtomSelectLevel;
        listButtoms[1].Click_Buttom += ClickButtomSettings;
        listButtoms[2].Click_Buttom += ClickButtomBackToLevel;
        ControllerGamePause.Pause = true;
        PanelBlackBack.SetAlpha = 0.25f;
    }
    protected override void Update()
    {
        base.Update();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GetPanelMoveY < 0.05f)
                ClickButtomBackToLevel(null);
        }
    }
    protected override void ClickButtomSettings(object obj)
    {
        ButOptions_iOS.Show();
    }
    public static Panel Add()
    {
        return Panel.LoadPanel(PanelsController._this.panelLevelMenu);
    }
}
