/*
 * Fades the level number in and out after SetShow is called, using the static _this set in Awake.
 */
using UnityEngine;

public class ShowNomberLevel : MonoBehaviour {
    public My3DGuiNumber nomberLevel;
    private float nomberLevelAlpha=0;
    private bool nomberLevelShow;
    private static ShowNomberLevel _this;

    void Awake() {
        _this=this;
    }
    void Update() {
        ShowNomber();
    }
    public static void SetShow(int nomber) {
        _this.nomberLevelAlpha=0;
        _this.nomberLevelShow=true;
        _this.nomberLevel.SetNumber(ControllerScenes.GetTextNomberLevel(nomber));
        _this.nomberLevel.SetAlpha=0;
    }
    private void ShowNomber() {
        if(nomberLevelShow) {
            // The counter grows by 0.4 per second. The number fades in from 0 to 0.5 between 1.25
            // and 2.5 s, holds, fades out between 3.75 and 5 s, and the display resets at 6.25 s.
            nomberLevelAlpha+=Time.deltaTime/2.5f;
            if(nomberLevelAlpha>0.5f && nomberLevelAlpha<1) { nomberLevel.SetAlpha=(nomberLevelAlpha-0.5f);}
            if(nomberLevelAlpha>1.5f && nomberLevelAlpha<2) { nomberLevel.SetAlpha=(0.5f-(nomberLevelAlpha-1.5f));}
            if(nomberLevelAlpha>2.5f) {
                nomberLevelShow=false;
                nomberLevel.Reset();
            }
        }
    }
}
