/*
 * The goal tile registers its rounded cell in MapData without moving itself, casts a 2.5 shadow,
 * and in play mode parents an arrow marker one unit above itself. Each character that enters is
 * counted as finished and removed. Once finished plus removed sheep equal the level's total, the
 * level-completed panel is requested.
 */
using UnityEngine;

public class Barn : MonoBehaviour, IUnit, IUnitAction {

    public UnitTag TagUnit {
        get { return UnitTag.Barn; }
    }
    Transform _transform;
    public Animation animationBarn;
    public GameObject prefArrowToHome;

    void Awake() {
        this.useGUILayout=false;
    }
    void Start() {
        _transform=base.transform;
        int x, z;
        x=Mathf.RoundToInt(base.transform.position.x);
        z=Mathf.RoundToInt(base.transform.position.z);
        MapData.instance.AddData(x, z, this);

        new CharacterShadow(_transform, 2.5f);

        if(ControllerScenes.GameModePlay) {
            GameObject pref=(GameObject)Instantiate(prefArrowToHome);
            pref.transform.parent=_transform;
            pref.transform.localPosition=new Vector3(0, 1, 0);
        }
    }
    void Update() {
        if(ControllerScenes.GameModePlay) {
            // The "loop" clip restarts only when nothing is playing, so an "enter" clip started by
            // UnitAction runs to its end first.
            if(!animationBarn.isPlaying) {
                animationBarn.Play("loop");
            }
        }
    }

    public void UnitAction(MonoBehaviour _mb) {
        Character sh = _mb as Character;
        if(sh!=null) {
            animationBarn.Play("enter");
            GlobalBase.instance.SheepCountFinish++;
            GlobalBase.instance.sheepInFinish=true;
            // Example: with SheepsCount 5 and 1 sheep removed, the level completes on the arrival
            // whose increment brings the finished count to 4, since 4 + 1 = 5.
            if(GlobalBase.instance.SheepCountFinish+GlobalBase.instance.SheepCountRemove==GlobalBase.instance.SheepsCount) {
                PanelsInGameController.linkGo.ShowPanelLevelCompleted();
            }
            sh.RemoveCharacter();
            Sound.Play(ControllerAudio.thisLink.clipInHome);
            Sound.Play(ControllerAudio.thisLink.clipsSheepFun);
        }
    }
}
