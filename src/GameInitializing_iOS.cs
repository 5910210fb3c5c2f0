/*
 * iOS startup only raises the resolution event on each Awake; the per-frame polling is inherited
 * unchanged.
 */
using UnityEngine;

public class GameInitializing_iOS : GameInitializing
{
    #region Constructors
    public GameInitializing_iOS()
    {
        
    }
    #endregion
    
    protected override void Awake ()
    {
        base.Awake();
        Display.DoReplaceResolution();
    }
    
    protected override void Update ()
    {
        base.Update();
    }
}
