/*
 * Links panel. Start wires five buttons, by list position, to back, the studio site, a video
 * channel, a social feed and a store page, and dims the black backdrop to 0.25. Back returns to
 * the menu, clears the dim and hides the panel.
 */
using UnityEngine;
public class PanelTorranex:Panel
{
    #region Constructors
    public PanelTorranex():base()
    {
        
    }
    #endregion
    protected override void Start ()
    {
        base.Start();
        // Button order in listButtoms must match these indices, and the list needs at least five
        // entries.
        listButtoms[0].Click_Buttom+=new MyEventHandler(ClickBack);
        listButtoms[1].Click_Buttom+=new MyEventHandler(ClickTorranex);
        listButtoms[2].Click_Buttom+=new MyEventHandler(ClickYoutube);
        listButtoms[3].Click_Buttom+=new MyEventHandler(ClickTwitter);
        listButtoms[4].Click_Buttom+=new MyEventHandler(ClickBanner);
        PanelBlackBack.SetAlpha=0.25f;
    }
    private void ClickBack(object obj)
    {
        MenuPC.UpdatePanel();
        PanelBlackBack.SetAlpha=0;
        Hide ();
    }
    private void ClickTorranex(object obj)
    {
        Application.OpenURL("http://www.studio.example/");
    }
    private void ClickYoutube(object obj)
    {
        Application.OpenURL("http://www.youtube.com/user/ExampleStudio");
    }
    private void ClickTwitter(object obj)
    {
        Application.OpenURL("http://twitter.com/#!/ExampleStudio");
    }
    private void ClickBanner(object obj)
    {
        Application.OpenURL("http://www.itunes.apple.com/us/app/running-sheep/id000000000?mt=12");
    }
    public static Panel Add()
    {
        // Creates the panel from the prefab held by PanelsController.
        return LoadPanel(PanelsController._this.panelTorranex);
    }
}
