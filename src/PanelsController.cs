/*
 * Holds the prefab for each panel and exposes itself through the static _this set in Awake. The
 * panels' Add methods read from it, so it must wake before any panel is added.
 */
using UnityEngine;

public class PanelsController : MonoBehaviour {
    public GameObject panelLevelCompleted;
    public GameObject panelLevelMenu;
    public GameObject panelSheepsOver;
    public GameObject panelTimeOver;
    public GameObject panelExitGame;
    public GameObject panelOptions;
    public GameObject panelProfile;
    public GameObject panelProfileDel;
    public GameObject panelRecordsPC;
    public GameObject panelTorranex;
    public static PanelsController _this;
    void Awake() {
        useGUILayout=false;
        _this=this;
    }
}
