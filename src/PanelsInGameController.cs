/*
 * Drives the in-game pause and reset buttons and the end-of-level panels. Level-completed and
 * lost-sheep requests are queued and shown after a 0.8 s delay counted with
 * ControllerGamePause.deltaTime, with the buttons blocked meanwhile; time-over shows at once. The
 * activate flag lets only one panel open until its Close_Panel event unblocks the buttons. When
 * the scene hides the GUI, Update does nothing, so neither the reset unlock nor the queued panels
 * run.
 */
using UnityEngine;


public class PanelsInGameController : MonoBehaviour {

    private const float TIME_TO_SHOW=0.8f;
    public PanelButton ButtonPauseInGame;
    public PanelButton ButtonResetInGame;
    private float timeToShowPanelSheepsOver=0;
    /// <summary>
    /// Pending panel: 0 means none, 1 level completed, 2 lost sheep.
    /// </summary>
    private int timeToShowPanel;
    public static PanelsInGameController linkGo;
    private bool activate;
    private bool hideGUI = false;
    /// <summary>
    /// The reset button starts blocked and unlocks once this value counts down from 0.8 s.
    /// </summary>
    private float unblockedButtonResetInGame = TIME_TO_SHOW;

    void Awake() {
        useGUILayout=false;
        linkGo=this;
    }
    void Start() {
        ButtonResetInGame.blocked=true;
        ButtonPauseInGame.Click_Buttom+=ClickButtonPauseInGame;
        ButtonResetInGame.Click_Buttom+=ClickButtonResetInGame;
        if(SceneLevels.thisLink.hideGUI) {
            hideGUI = true;
            ButtonResetInGame.blockedEffect=PanelButton.EffectBlocked.Hide;
            ButtonPauseInGame.blockedEffect=PanelButton.EffectBlocked.Hide;
            ButtonResetInGame.blocked=true;
            ButtonPauseInGame.blocked=true;
        }
    }
    void Update() {
        if(!hideGUI) {
            if(ButtonResetInGame.blocked && unblockedButtonResetInGame>0) {
                unblockedButtonResetInGame-=ControllerGamePause.deltaTime;
                if(unblockedButtonResetInGame<=0) {
                    ButtonResetInGame.blocked=false;
                }
            }
            TimeShowPanel();
        }
    }
    private void TimeShowPanel() {
        if(!activate&&timeToShowPanel>0) {
            timeToShowPanelSheepsOver+=ControllerGamePause.deltaTime;
            if(timeToShowPanelSheepsOver>=TIME_TO_SHOW) {
                // A request set in one frame fires once about 0.8 s of counted time has passed;
                // both counters then reset for the next request.
                if(timeToShowPanel==1) {
                    ShowPanel(PanelLevelCompleted.Add());
                }
                if(timeToShowPanel==2) {
                    ShowPanel(PanelSheepsOver.Add());
                }
                timeToShowPanel=0;
                timeToShowPanelSheepsOver=0;
            }
        }
    }
    private void ClickButtonPauseInGame(object obj) {
        ShowPanel(PanelLevelMenu_iOS.Add());
    }
    private void ClickButtonResetInGame(object obj) {
        ControllerGamePause.Pause=true;
        PanelBlackBack.SetAlpha=0.25f;
        ButtonPauseInGame.blocked=true;
        ButtonResetInGame.blocked=true;
        ControllerScenes.LevelRestart();
    }
    private void ClosePanelMenu(object obj) {
        ButtonPauseInGame.blocked=false;
        ButtonResetInGame.blocked=false;
        activate=false;
    }
    public void ShowPanelTimeOver() {
        // This is ignored while a delayed panel is pending, so a completed or lost level takes
        // precedence over a later time-out.
        if(timeToShowPanel==0) {
            ShowPanel(PanelTimeOver.Add());
        }
    }
    public void ShowPanelSheepsOver() {
        if(timeToShowPanel==0) {
            BlockButtom=true;
            timeToShowPanel=2;
        }
    }
    public void ShowPanelLevelCompleted() {
        if(timeToShowPanel==0) {
            BlockButtom=true;
            timeToShowPanel=1;
        }
    }
    /// <summary>
    /// A panel passed in while another is open is neither subscribed nor marked, although its Add
    /// call has already created it.
    /// </summary>
    private void ShowPanel(Panel pan) {
        if(!activate) {
            activate=true;
            BlockButtom=true;
            pan.Close_Panel+=ClosePanelMenu;
        }
    }
    public static bool BlockButtom { set { linkGo.ButtonPauseInGame.blocked=value; linkGo.ButtonResetInGame.blocked=value; } }
    /// <summary>
    /// Resets the open and pending flags between levels, provided the instance exists.
    /// </summary>
    public static void Clear() {
        if(linkGo!=null) {
            linkGo.activate=false;
            linkGo.timeToShowPanel=0;
        }
    }
}
