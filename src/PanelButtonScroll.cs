/*
 * Slider handle dragged along its local X between startPos and startPos - SizeScroll. OnMouseDown,
 * unlike the base, raises no click event and only starts the drag; each Update then raises
 * Scroll_Buttom, compares mouse and handle screen X and steps the handle toward the mouse until
 * mouse button 0 is released. GetScrollLevel and SetScrollLevel map that range to 0..1.
 */
using UnityEngine;

/// <summary>
/// Кнопка скроллинга
/// </summary>
public class PanelButtonScroll : PanelButton
{
    private float move;
    /// <summary>
    /// Размер скроллинга
    /// </summary>
    public float SizeScroll = 1f;


    //Кликнули кнопку или нет
    private bool moveClick;

    //Старт позиция
    private float startPos;

    protected override void Awake()
    {
        base.Awake();
        startPos = _transform.localPosition.x;
    }

    protected override void Start()
    {
        base.Start();
        // Distance from the camera to the handle, less the near plane, used as the ray length so
        // the mouse point lies at about the handle's depth.
        dist = GlobalBase.Distance(_transform.position, Camera.mainCamera.transform.position) -
                Camera.mainCamera.near;
    }

    protected override void Update()
    {
        base.Update();
        Moving();
    }

    public override void OnMouseDown()
    {
        if (!blocked)
        {
            clickFX = true;
            moveClick = true;
            Sound.Play(ControllerAudio.thisLink.clipClickButton);
        }
    }

    float dist;

    /// <summary>
    /// Движение
    /// </summary>
    private void Moving()
    {
        if (moveClick && Scroll_Buttom != null)
        {
            Scroll_Buttom(this);

            Ray ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
            var point = ray.GetPoint(dist);

           
            Vector3 mouseScreenPos = Camera.mainCamera.WorldToScreenPoint(point);
            Vector3 buttomScreenPos = Camera.mainCamera.WorldToScreenPoint(_transform.position);

            // The screen-space X gap divided by 1000, so a 200-pixel gap moves the handle 0.2
            // local units in one frame.
            float step = GlobalBase.Distance(mouseScreenPos.x, buttomScreenPos.x) / 1000f;

            // Mouse left of the handle raises local X toward startPos, mouse right lowers it
            // toward startPos - SizeScroll; each side is clamped to its end.
            if (mouseScreenPos.x < buttomScreenPos.x)
            {
                _transform.localPosition += new Vector3(step, 0, 0);
                if (_transform.localPosition.x > startPos)
                    _transform.localPosition = new Vector3(startPos, _transform.localPosition.y, 
                        _transform.localPosition.z);
            }

            if (mouseScreenPos.x > buttomScreenPos.x)
            {
                _transform.localPosition -= new Vector3(step, 0, 0);
                if (transform.localPosition.x < startPos - SizeScroll)
                    transform.localPosition = new Vector3(startPos - SizeScroll,
                        _transform.localPosition.y, _transform.localPosition.z);
            }

            //Отбрасывание, если закончили тянуть
            if (Input.GetMouseButtonUp(0))
                moveClick = false;
        }
    }

    /// <summary>
    /// Получить кон
    /// </summary>
    public float GetScrollLevel
    {
        // 0 at startPos and 1 at the far end: with SizeScroll 1 and x at startPos - 0.25 this
        // returns 0.25.
        get { return ((startPos - _transform.localPosition.x)/SizeScroll); }
    }
    public float SetScrollLevel
    {
        set
        {
            float v = value;
            if (v > 1f)
                v = 1f;
            if (v < 0f)
                v = 0f;

            float x = startPos - SizeScroll * v;
            _transform.localPosition = new Vector3(x, _transform.localPosition.y, _transform.localPosition.z);
        }
    }


    #region Event

    //Событие клика
    public event MyEventHandler Scroll_Buttom;

    #endregion
}
