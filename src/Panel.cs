using UnityEngine;

/// <summary>
/// Панель, базовый класс
/// </summary>
public class Panel : MonoBehaviour
{
    #region Эффекты

    /// <summary>
    /// Тип эфектов показов
    /// </summary>
    protected enum FXShowing { FxUp, FxHide }


    FXShowing startFxShow = FXShowing.FxUp;
    /// <summary>
    /// Начальная высота окна
    /// </summary>
    public float startY = -1.5f;
    /// <summary>
    /// Кнопки окна
    /// </summary>
	public PanelButton[] listButtoms;
    /// <summary>
    /// Надписи окна
    /// </summary>
    public Transform[] panelElement;

    private FXShowing fxshow;
    private bool showing;   //Показывается или уже показан
    private float moveToY;   //До какого значения показать
    protected Transform _transform;


    private void Awake()
    {
        useGUILayout = false;
    }

    //Иницилизация кнопок
    protected virtual void Start()
    {
        _transform = transform;

        Show(startFxShow, startY, _transform.localPosition.y);
    }

    //Update
    protected virtual void Update()
    {
        Showing();
    }

    /// <summary>
    /// Показывание
    /// </summary>
    void Showing()
    {
        if (showing)
        {
            if (fxshow == FXShowing.FxUp)
                FxUp();

            if (fxshow == FXShowing.FxHide)
                FxHide();
        }
    }

    /// <summary>
    /// Заедет на экран
    /// </summary>
    void FxUp()
    {
        float newY = Mathf.Lerp(_transform.localPosition.y, moveToY, 3f * ControllerGamePause.deltaTime);

        _transform.localPosition = new Vector3(_transform.localPosition.x, 
                newY, _transform.localPosition.z);

        if (GlobalBase.Distance(_transform.localPosition.y, moveToY) < 0.005f)
            showing = false;
    }

    /// <summary>
    /// Уезжает вниз и уничтожается
    /// </summary>
    void FxHide()
    {
        _transform.localPosition += new Vector3(0, ControllerGamePause.deltaTime, 0);
        if (GlobalBase.Distance(_transform.localPosition.y, moveToY) < 0.1f)
        {
            showing = false;
            Remove();
        }
    }

    /// <summary>
    /// Пол уже или ещё нет анимации показания 
    /// </summary>
    protected bool ShowingComleted
    {
        get { return !showing; }
    }
    /// <summary>
    /// Дистанция до показываемой точки
    /// </summary>
    protected float GetPanelMoveY
    {
        get { return GlobalBase.Distance(_transform.localPosition.y, moveToY); }
    }
    /// <summary>
    /// Путь показывания точки
    /// </summary>
    /// <param name="fxshow">Как показывать</param>
    /// <param name="moveToY">До какого значения показывать</param>
    protected void Show(FXShowing fxshow, float moveToY)
    {
        Show(fxshow, _transform.localPosition.y, moveToY);
    }
    /// <summary>
    /// Путь показывания точки
    /// </summary>
    /// <param name="fxshow">Как показывать</param>
    /// <param name="moveStartY">Начальная точка</param>
    /// <param name="moveToY">До какого значения показывать</param>
    protected void Show(FXShowing fxshow, float moveStartY, float moveToY)
    {
        this.moveToY = moveToY;
        this.fxshow = fxshow;
        showing = true;

        //Начальная точка
        _transform.localPosition = new Vector3(_transform.localPosition.x, moveStartY,
            _transform.localPosition.z);
    }
    /// <summary>
    /// Скрыть окно
    /// </summary>
    protected void Hide()
    {
        if (Close_PanelStartFx != null)
            Close_PanelStartFx(null);
        Show(FXShowing.FxHide, 1f);
    }
    /// <summary>
    /// Закрыть окно
    /// </summary>
    protected void Remove()
    {
        if (Close_Panel != null)
            Close_Panel(null);
        Destroy(gameObject);
    }
    /// <summary>
    /// Блокировать все кнопки
    /// </summary>
    protected bool BlockedAllButtom
    {
        set
        {
            foreach (PanelButton b in listButtoms)
                b.blocked = value;
        }
    }

    #endregion


    #region Create

    /// <summary>
    /// Создать и загрузить окно
    /// </summary>
    protected static Panel LoadPanel(GameObject panelGo)
    {
        Transform tr = Camera.main.transform;
        if (tr != null)
        {
            //Создать окно
            GameObject go = (GameObject)Instantiate(panelGo);
            //Взять начальные данные
            Vector3 v3 = go.transform.localPosition;
            Quaternion quat = go.transform.localRotation;
            go.transform.parent = tr; //Присвоить родителя параллельно камере
            go.transform.localPosition = v3; //Присвоить начальные данные
            go.transform.localRotation = quat; //Присвоить начальные данные
            return go.GetComponent<Panel>();
        }
        return null;
    }

    #endregion


    #region Events

    //Событие закрывания окна
    public event MyEventHandler Close_Panel;
    //Событие закрывания окна
    public event MyEventHandler Close_PanelStartFx;

    #endregion
}
