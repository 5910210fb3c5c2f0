/*
 * Drives the on-screen arrow counter. At start it shows the maximum arrow count, hides the
 * counter's renderers when the level grants infinite arrows, and caches the counter's scale,
 * transform and material. Each frame, unless adding arrows is blocked or the game is paused, it
 * advances ArrowPlayer's cycle and then animates the counter. The counter pulses while ArrowCost
 * equals ARROW_MAX and returns to rest otherwise. The cached fields are filled in Start, so
 * NoArrow depends on Start having run first.
 */
using UnityEngine;

public class ControllerArrows:MonoBehaviour
{
    #region Value
    public My3DGuiNumber my3DGuiNumberArrow;
    /// <summary>
    /// Current pulse alpha, kept between about 0.2 and 0.5; 0.5 also serves as the at-rest marker
    /// that NoArrow checks before restoring.
    /// </summary>
    private float arrowAlpha=0.5f;
    /// <summary>
    /// Pulse direction: false while fading down, true while fading back up.
    /// </summary>
    private bool arrowAlphaS=false;
    private float size;    
    #endregion 
    #region Links
    /// <summary>
    /// Static access to whichever instance ran Awake last.
    /// </summary>
    public static ControllerArrows thisLink;
    private Transform my3DGuiNumberArrowTrans;
    private Material my3DGuiNumberArrowMat;
    #endregion
    #region Unity Methods
    
    //It's must be an in Awake. Do not change!
    private void Awake ()
    {
        thisLink=this;
        useGUILayout=false;
    }
    
    #region Start
    private void Start ()
    {
        
        my3DGuiNumberArrow.SetNumber(ArrowPlayer.ARROW_MAX);
        if(SceneLevels.thisLink.arrowInfinitely)
        {
            // Collects the counter and all of its descendants, so every visible part is hidden,
            // not only the root.
            Transform[] transforms=my3DGuiNumberArrow.gameObject.GetComponentsInChildren<Transform>();
            foreach (var trans in transforms)
            {
                if(trans.renderer!=null)
                {
                    trans.renderer.enabled=false;
                }
            }
        }
        // Base scale is taken from x alone, so the counter's scale is treated as uniform.
        size=my3DGuiNumberArrow.transform.localScale.x;
        my3DGuiNumberArrowTrans=my3DGuiNumberArrow.transform;
        my3DGuiNumberArrowMat=my3DGuiNumberArrow.renderer.material;
    }
    #endregion
    #region Update
    private void Update ()
    {
        if(GlobalBase.instance.arrowAllRemove)
        {
            // The remove-all flag clears itself only once ArrowCost has dropped to zero.
            if(ArrowPlayer.ArrowCost==0)
            {
                GlobalBase.instance.arrowAllRemove=false;
            }
        }
        if(!SceneLevels.thisLink.blockAddArrow)
        {
            if(!ControllerGamePause.Pause)
            {
                // The cycle runs before NoArrow, so the pulse tests this frame's ArrowCost.
                ArrowPlayer.ArrowCikl(); 
                NoArrow();
            }
        }
        
    }
    #endregion
    #endregion
    #region Value Methods
    private void NoArrow()
    {
        if(!SceneLevels.thisLink.arrowInfinitely)
        {
            if(ArrowPlayer.ArrowCost==ArrowPlayer.ARROW_MAX)
            {
                if(!arrowAlphaS)
                {
                    // Alpha moves by one unit per second, so each half of the pulse, 0.5 down to
                    // 0.2 or back, takes roughly 0.3 seconds.
                    arrowAlpha-=Time.deltaTime;
                    if(arrowAlpha<0.2f)
                    {
                        arrowAlphaS=true;
                    }
                }
                else
                {
                    arrowAlpha+=Time.deltaTime;
                    if(arrowAlpha>0.5f)
                    {
                        arrowAlphaS=false;
                    }
                }
                // Scale grows with alpha: at 0.5 it is size plus about 0.167, and at 0.2 it is
                // size plus about 0.067.
                float s=size+(arrowAlpha/3);
                my3DGuiNumberArrowTrans.localScale=new Vector3(s, s, s);
                my3DGuiNumberArrowMat.SetColor ("_TintColor", new Color(0.5f, 0.5f, 0.5f, arrowAlpha));
            }
            else if(arrowAlpha!=0.5f)
            {
                // The 0.5 check makes this restore run once after the pulse stops, instead of on
                // every frame.
                arrowAlpha=0.5f;
                arrowAlphaS=false;
                my3DGuiNumberArrowTrans.localScale=new Vector3(size, size, size);
                my3DGuiNumberArrowMat.SetColor ("_TintColor", new Color(0.5f, 0.5f, 0.5f, arrowAlpha));
            }
        }
    }
    #endregion
}
