/*
 * A high-score panel that lists up to five named profiles by score, highest first. Start wires the
 * exit button, sizes the font from a screen rectangle and builds the ranking once. Update
 * recomputes the label rectangles from the panel elements every frame, and OnGUI draws the filled
 * rows.
 */
using UnityEngine;

public class PanelRecordsPC : Panel {
    public GUIStyle guiStyle;
    private Rect[] namesPos = new Rect[5];
    private Rect[] sccoresPos = new Rect[5];
    private string[] names =new string[5];
    private int[] sccores = new int[5];

    protected override void Start() {
        base.Start();
        listButtoms[0].Click_Buttom += Exit;
        Rect rect=Display.GetRectForResolution(panelElement[5].transform.position,3.2f,18);
        // The font size is a fifteenth of the rectangle's width; for example, 300 pixels wide
        // gives 20.
        float defFontSize=rect.width/15;
        guiStyle.fontSize=Mathf.RoundToInt(defFontSize);
        useGUILayout=true;
        PanelBlackBack.SetAlpha=0.25f;
        UpdateRang();
    }
    private void UpdateRang() {
        int[] listSc = Profile.ScoresAmountPlayers();
        string[] nameSc=Profile.GetNames();
        int i=0,i2=0;

        // Each pass takes the highest remaining score among named profiles, with the first index
        // winning ties, then marks it -1 so it drops out. Scores [10, 30, 30, 5, 0] give 30, 30,
        // 10, 5, 0. A slot with no candidate keeps an empty name and is not drawn.
        for(int z=0;z<5;z++) {
            names[z]=string.Empty;
            i2=i=-1;
            for(int k=0;k<5;k++) {
                if(nameSc[k]!=string.Empty && listSc[k]>i && listSc[k]>=0) {
                    i=listSc[k];
                    i2=k;
                }
            }
            if(i2!=-1) {
                sccores[z]=listSc[i2];
                names[z]=nameSc[i2];
                listSc[i2]=-1;
            }
        }
    }
    protected override void Update() {
        base.Update();
        for(int i=0;i<5;i++) {
            // Names take their positions from elements 5 to 9, and scores from elements 0 to 4.
            namesPos[i]=Display.GetRectForResolution(panelElement[5+i].transform.position,3.6f,18);
            sccoresPos[i]=Display.GetRectForResolution(panelElement[0+i].transform.position,12f,18);
        }
    }
    private void Exit(object obj) {
        MenuPC.UpdatePanel();
        Hide();
        PanelBlackBack.SetAlpha = 0;
    }
    void OnGUI() {
        for(int i=0;i<namesPos.Length;i++) {
            if(names[i]!=string.Empty) {
                GUI.Label(namesPos[i],""+names[i],guiStyle);
                GUI.Label(sccoresPos[i],""+ string.Empty +sccores[i],guiStyle);
            }
        }
    }

    public static Panel Add() {
        return LoadPanel(PanelsController._this.panelRecordsPC);
    }
}
