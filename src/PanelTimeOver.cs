/*
 * The time-over end panel wires the restart and level-select buttons when it opens. It then pauses
 * play, dims the backdrop to 0.25, plays the game-over sound and stops the music.
 */
using UnityEngine;

public class PanelTimeOver : PanelInGame {

    protected override void Start() {
        base.Start();
        listButtoms[0].Click_Buttom += ClickButtomRestartLevel;
        listButtoms[1].Click_Buttom += ClickButtomSelectLevel;
        ControllerGamePause.Pause=true;
        PanelBlackBack.SetAlpha=0.25f;
        Sound.Play(ControllerAudio.thisLink.clipGameOver);
        Music.PlayStopSmooth();
    }

    public static Panel Add() {
        return LoadPanel(PanelsController._this.panelTimeOver);
    }

}
