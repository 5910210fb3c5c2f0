/*
 * Full-screen cover animated through static Open and Close calls on the last-awakened instance.
 * Each call shows the object and plays the open or close clip; Update ends playback when the clip
 * stops or, while paused, when its manually advanced time reaches 1, then hides the object after
 * open but leaves it shown after close.
 */
using UnityEngine;

/// <summary>
/// Панель окна. Закрывается\Открывается в полную ширину, длину экрана.
/// </summary>
public class PanelCloseBack : MonoBehaviour
{
    private static PanelCloseBack _this;
    private bool getPlaying;
    private bool getClose;

    private bool play;
    private float timePause;
    private string timePauseClip;

    public bool startIsOpen;


    void Awake()
    {
        useGUILayout = false;
        _this = this;
        GlobalBase.ShowObject(transform, false);
    }

    void Start()
    {
        if (startIsOpen)
        {
            Open();
            startIsOpen = false;
        }
    }

    void Update()
    {
        // Checked here as well as in Start, so setting startIsOpen later still triggers Open on
        // the next frame.
        if (startIsOpen)
        {
            Open();
            startIsOpen = false;  
        }  

        if (play)
        {
            if (ControllerGamePause.Pause)
            {
                // While paused, the clip's time is set from timePause, advanced with the pause
                // controller's delta time.
                timePause += ControllerGamePause.deltaTime;
                animation[timePauseClip].time = timePause;
            }

            if (!animation.isPlaying || timePause >= 1f)
            {
                getPlaying = false;
                play = false;

                if (!getClose)
                    GlobalBase.ShowObject(transform, false);
            }
        }
    }

    //Воспроизводится ли сейчас анимация, или уже закончилась
    public static bool GetPlaying
    {
        // True from an Open or Close call until Update finishes that playback.
        get { return _this.getPlaying; }
    }

    /// <summary>
    /// Анимация закрытия.
    /// </summary>
    public static void Close()
    {
        _this.timePauseClip = "close"; //Имя
        _this.timePause = 0; //Время
        _this.play = _this.getClose = true; //Воспроизвести и закрыть
        _this.getPlaying = true;
        GlobalBase.ShowObject(_this.transform, true); //Показать
        _this.animation.Play(_this.timePauseClip); //Проиграть анимацию
    }

    /// <summary>
    /// Анимация открытия.
    /// </summary>
    public static void Open()
    {
        _this.timePauseClip = "open";
        _this.timePause = 0;
        _this.play = true;
        _this.getPlaying = true;
        _this.getClose = false;
        GlobalBase.ShowObject(_this.transform, true);
        _this.animation.Play(_this.timePauseClip);
    }
}
