/*
 * Settings panel for resolution, window mode, and music and sound volume. Start binds the buttons
 * and loads the saved settings and the display's resolution list. Volume sliders apply at once,
 * while resolution and window mode change only in ClickOk, which also saves everything. ClickBack
 * restores the saved volumes, and both exits return to the main menu or, when inGameOrMenu is
 * true, to the PC level menu.
 */
using UnityEngine;

public class PanelOptions : Panel
{
    public TextMesh resolutionText;
    public bool inGameOrMenu;
    bool fullScreen;

    Resolution[] listResolutions;
    int resolutionID;

    protected override void Start()
    {
        base.Start();
        listButtoms[0].Click_Buttom += ClickResolution;
        listButtoms[1].Click_Buttom += ClickResolution;
        ((PanelButtonScroll)listButtoms[2]).Scroll_Buttom += ClickVollumeMusic;
        ((PanelButtonScroll)listButtoms[3]).Scroll_Buttom += ClickVollumeSound;
        listButtoms[4].Click_Buttom += ClickBack;
        listButtoms[5].Click_Buttom += ClickOk;
        listButtoms[6].Click_Buttom += ClickWinMode;
        listButtoms[7].Click_Buttom += ClickWinMode;
        fullScreen = Profile.Settings.FullScreen;
        UpdateWinMode();
        UpdateVolume();
        listResolutions = Display.Resolutions();
        UpdateResolution();
        // Opened from the main menu, the panel dims the background itself and clears it on exit.
        if (!inGameOrMenu)
        {
            PanelBlackBack.SetAlpha = 0.25f;
        }
    }

    void ClickVollumeSound(object obj)
    {
        float getlevel = ((PanelButtonScroll)obj).GetScrollLevel;
        Sound.SetVolume = getlevel;
    }
    void ClickVollumeMusic(object obj)
    {
        float getlevel = ((PanelButtonScroll)obj).GetScrollLevel;
        Music.SetVolume = getlevel;
    }
    void UpdateVolume()
    {
        ((PanelButtonScroll)listButtoms[2]).SetScrollLevel = Profile.Settings.VolumeMusic;
        ((PanelButtonScroll)listButtoms[3]).SetScrollLevel = Profile.Settings.VolumeSound;
    }
    void UpdateResolution()
    {
        // Selects the saved resolution in the list, falling back to the first entry when it is
        // absent.
        resolutionID = 0;
        int width = Profile.Settings.ResolutionWidth;
        int height = Profile.Settings.ResolutionHeight;
        for(int i =0; i < listResolutions.Length; i++)
        {
            if (width == listResolutions[i].width && height == listResolutions[i].height)
            {
                resolutionID = i;
                break;
            }
        }
        resolutionText.text = GetTextResolution;
    }
    string GetTextResolution
    {
        get { return listResolutions[resolutionID].width + "x" + listResolutions[resolutionID].height; }
    }
    void ClickWinMode(object obj)
    {
        fullScreen = !fullScreen;
        UpdateWinMode();
    }
    void UpdateWinMode()
    {
        listButtoms[6].renderer.enabled = fullScreen;
        listButtoms[7].renderer.enabled = !fullScreen;
        // Buttons 6 and 7 share ClickWinMode; the one shown for the current mode is blocked and
        // the other stays clickable.
        if (fullScreen)
        {
            listButtoms[6].blocked = true;
            listButtoms[7].blocked = false;
        }
        else
        {
            listButtoms[6].blocked = false;
            listButtoms[7].blocked = true;
        }
    }
    void ClickResolution(object obj)
    {
        int id = ((PanelButton)obj).ID;
        // ID 0 steps back and ID 1 steps forward, clamped to the list: at index 0 a back click
        // stays at 0.
        if (id == 0)
        {
            if (resolutionID - 1 >= 0)
                resolutionID--;
        }
        if (id == 1)
        {
            if (resolutionID + 1 < listResolutions.Length)
                resolutionID++;
        }
        resolutionText.text = GetTextResolution;
    }
    void ClickOk(object obj)
    {
        int width = listResolutions[resolutionID].width;
        int height = listResolutions[resolutionID].height;
        // The display is changed only when size or full-screen mode differs from the current one;
        // the choices are saved either way.
        if (width != Display.Width || height != Display.Height || fullScreen != Screen.fullScreen)
        {
            Display.SetResolution(width, height, fullScreen);
        }
        Profile.Settings.ResolutionWidth = listResolutions[resolutionID].width;
        Profile.Settings.ResolutionHeight = listResolutions[resolutionID].height;
        Profile.Settings.FullScreen = fullScreen;
        // Volumes are read from the sliders, which already applied them live.
        Profile.Settings.VolumeMusic = ((PanelButtonScroll)listButtoms[2]).GetScrollLevel;
        Profile.Settings.VolumeSound = ((PanelButtonScroll)listButtoms[3]).GetScrollLevel;
        if (!inGameOrMenu)
        {
            MenuPC.UpdatePanel();
            PanelBlackBack.SetAlpha = 0f;
            Hide();
        }
        else
        {
            PanelLevelMenu_PC.Add();
            Hide();
        }
    }
    void ClickBack(object obj)
    {
        // Sliders apply volume live, so cancelling puts back the saved values; resolution and
        // window choices are dropped.
        Music.SetVolume = Profile.Settings.VolumeMusic;
        Sound.SetVolume = Profile.Settings.VolumeSound;
        if (!inGameOrMenu)
        {
            MenuPC.UpdatePanel();
            PanelBlackBack.SetAlpha = 0f;
            Hide();
        }
        else
        {
            PanelLevelMenu_PC.Add();
            Hide();
        }
    }
    ///  Добавление
    public static Panel Add(bool inGame)
    {
        // The flag is set on the loaded panel; Start and both exit handlers read it.
        var panel = (PanelOptions)LoadPanel(PanelsController._this.panelOptions);
        panel.inGameOrMenu = inGame;
        return panel;
    }
}
