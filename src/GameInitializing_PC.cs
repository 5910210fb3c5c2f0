/*
 * PC startup: on the first Awake of the session it checks the stored resolution against the game's
 * list, falls back to 800x600 if it is not found, and applies it with the stored fullscreen flag;
 * every Awake then raises the resolution event.
 */
using UnityEngine;

public class GameInitializing_PC : GameInitializing
{
    #region Constructors
    public GameInitializing_PC()
    {
        
    }
    #endregion
    
    protected override void Awake ()
    {
        base.Awake();
        if(!oneLoad)
        {
            oneLoad=true;
            if(!Display.ResolutionIs(Profile.Settings.ResolutionWidth, Profile.Settings.ResolutionHeight))
            {
                Profile.Settings.ResolutionWidth=800;
                Profile.Settings.ResolutionHeight=600;
            }
            Display.SetResolution(Profile.Settings.ResolutionWidth, Profile.Settings.ResolutionHeight, Profile.Settings.FullScreen);
        }
        Display.DoReplaceResolution();
    }
    protected override void Update ()
    {
        base.Update();
    }
}
