/*
 * Base startup behaviour. It polls Display every frame so a pending resolution change gets
 * announced. On the first quit while a nag screen is active, it shows the nag screen and cancels
 * the quit, and the second quit goes through.
 */
using UnityEngine;

public class GameInitializing : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all subclasses and kept across scene loads.
    /// </summary>
    protected static bool oneLoad=false;
    #region Constructors
    public GameInitializing():base()
    {
        
    }
    #endregion
    protected virtual void Awake ()
    {
        useGUILayout=false;
    }
    
    protected virtual void Update ()
    {
        Display.UpdateReplaceResolution();
    }
    public static bool firstQuit=false;
    private void OnApplicationQuit ()
    {
        if(Nagscreen.IsNagscreen && !firstQuit)
        {
            Nagscreen.Go(true);
            firstQuit=true;
            Application.CancelQuit();
        }
    }
}
