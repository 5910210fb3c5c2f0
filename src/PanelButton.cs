/*
 * Clickable panel button with optional blocked and click effects. Update runs the Y-stretch
 * animation when effectClick is ScaleY and reapplies the blocked look every frame, so changing
 * blocked shows on the next frame. OnMouseDown plays a sound, raises Click_Buttom and starts the
 * stretch.
 */
using UnityEngine;

/// <summary>
/// Кнопка панели
/// </summary>
public class PanelButton : MonoBehaviour
{
    public enum EffectBlocked { None, Hide, Alpha }
    public enum EffectClick { None, ScaleY }

    /// <summary>
    /// Присвоенное ID кнопки
    /// </summary>
    public int ID;
    /// <summary>
    /// Можно ли кликать кнопку
    /// </summary>
    public bool blocked;
    /// <summary>
    /// Эффект блокироки
    /// </summary>
    public EffectBlocked blockedEffect;
    /// <summary>
    /// Эффект клика
    /// </summary>
    public EffectClick effectClick = EffectClick.ScaleY;


    protected bool clickFX;
    private bool scaleEnd;
    private float size;
    protected Transform _transform;
    private Vector3 _vec3;


    protected virtual void Awake()
    {
        useGUILayout = false;
        _transform = transform;
    }

    protected virtual void Start()
    {       
        // Base scale captured once in Start; the stretch always adds to this Y, so the button
        // returns to it when the animation ends.
        _vec3 = _transform.localScale;
        Blocked();
    }

    protected virtual void Update()
    {
        if(effectClick == EffectClick.ScaleY)
            Scaling();
        //Надо ли блокировать кнопку
        Blocked();
    }

    /// <summary>
    /// Блокировать или нет
    /// </summary>
    void Blocked()
    {
        if (blockedEffect == EffectBlocked.Hide) //Убрать или нет
        {
            // Both checks compare with the current state, so the renderer is written only when
            // blocked changes.
            if (blocked && renderer.enabled)
                renderer.enabled = false;
            if (!blocked && !renderer.enabled)
                renderer.enabled = true;
        }

        if (blockedEffect == EffectBlocked.Alpha) //Прозрачность
        {
            float a = renderer.material.GetColor("_TintColor").a;
            // Blocked drops _TintColor alpha to 0.25 and unblocked restores 0.5; the 0.5 threshold
            // keeps a dimmed button from being rewritten every frame.
            if (blocked && a >= 0.5f)
                renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.25f));

            if (!blocked && a <= 0.5f)
                renderer.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 0.5f));
        }
    }

    /// <summary>
    /// Клик
    /// </summary>
    private void Scaling()
    {
        if (clickFX)
        {            
            if (!scaleEnd)
            {
                // Grows by 2 per second until past 0.3, about 0.15 seconds, then shrinks by 5 per
                // second back to 0, about 0.06 seconds, using the pause controller's delta time.
                size += 2f * ControllerGamePause.deltaTime;
                if (size > 0.3f)
                    scaleEnd = true;
            }
            else
            {
                size -= 5f * ControllerGamePause.deltaTime;
                if (size <= 0f)
                {
                    scaleEnd = clickFX = false;
                    size = 0;
                }
            }

            _transform.localScale = new Vector3(_vec3.x, _vec3.y + size, _vec3.z);
        }
    }

    /// <summary>
    /// Клик
    /// </summary>
    public virtual void OnMouseDown()
    {
        // A click does nothing while blocked or while no handler is subscribed, so an unwired
        // button gives no sound or stretch.
        if (!blocked && Click_Buttom != null)
        {
            Sound.Play(ControllerAudio.thisLink.clipClickButton);
            Click_Buttom(this);
            clickFX = true;
        }
    }


    /// <summary>
    /// Локальная позиция
    /// </summary>
    public Vector3 LocalPos
    {
        get { return _transform.localPosition; }
        set { _transform.localPosition = value; }
    }


    #region Events

    //Событие клика
    public event MyEventHandler Click_Buttom;

    #endregion
}
