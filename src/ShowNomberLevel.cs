using UnityEngine;

public class ShowNomberLevel : MonoBehaviour {
    public My3DGuiNumber nomberLevel;
    private float nomberLevelApha=0;
    private bool nomberLevelShow;
    private static ShowNomberLevel _this;

    void Awake() {
        _this=this;
    }
    void Update() {
        ShowNomber();
    }
    public static void SetShow(int nomber) {
        _this.nomberLevelApha=0;
        _this.nomberLevelShow=true;
        _this.nomberLevel.SetNumber(ControllerScenes.GetTextNomberLevel(nomber));
        _this.nomberLevel.SetAlpha=0;
    }
    private void ShowNomber() {
        if(nomberLevelShow) {
            nomberLevelApha+=Time.deltaTime/2.5f;
            if(nomberLevelApha>0.5f && nomberLevelApha<1) { nomberLevel.SetAlpha=(nomberLevelApha-0.5f);}
            if(nomberLevelApha>1.5f && nomberLevelApha<2) { nomberLevel.SetAlpha=(0.5f-(nomberLevelApha-1.5f));}
            if(nomberLevelApha>2.5f) {
                nomberLevelShow=false;
                nomberLevel.Reset();
            }
        }
    }
}
