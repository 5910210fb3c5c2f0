/*
 * A grid tile whose arrow steps to the next direction every three seconds during play and turns
 * any character that triggers it to face that direction. Start snaps the tile to a whole-number
 * cell and registers it in MapData. Update advances the direction and eases the model's yaw toward
 * it, and UnitAction applies the current direction.
 */
using UnityEngine;

public class ArrowRotate : MonoBehaviour,IUnit,IUnitAction {

    public UnitTag TagUnit {
        get { return UnitTag.ArrowRotate; }
    }
    void Awake() {
        this.useGUILayout=false;
    }
    float time;
    Transform _transform;

    void Start() {
        _transform=base.transform;
        int x, z;
        x=Mathf.RoundToInt(_transform.position.x);
        z=Mathf.RoundToInt(_transform.position.z);

        _transform.position=new Vector3(x,_transform.position.y, z);
        MapData.instance.AddData(x, z, this);
    }
    public MoveTo arrowTo;
    float toAngle;
    float angle;
    void Update() {
        if(ControllerScenes.GameModePlay) {
            time+=Time.deltaTime;
            // Every 3 s the value moves one MoveTo step until it reaches left, then wraps back to
            // up.
            if(time>3) {
                time=0;
                if(arrowTo<MoveTo.left) {
                    arrowTo=arrowTo+1;
                } else {
                    arrowTo=MoveTo.up;
                }
                
            }
            toAngle=0;
            if(arrowTo==MoveTo.up) { toAngle=0; }
            if(arrowTo==MoveTo.right) { toAngle=90; }
            if(arrowTo==MoveTo.down) { toAngle=180; }
            if(arrowTo==MoveTo.left) { toAngle=270; }
            // LerpAngle takes the short way round, so going from left (270) to up (0) turns 90
            // degrees. With t = 10 * deltaTime, at 60 fps about a sixth of the remaining gap
            // closes each frame.
            angle=Mathf.LerpAngle(_transform.eulerAngles.y, toAngle, 10*Time.deltaTime);
            _transform.eulerAngles=new Vector3(270, angle, 0);
        }
    }

    public void UnitAction(MonoBehaviour _mb) {
        Character sh = _mb as Character;
        if(sh!=null) {
            // The direction changes only when it differs and MapFence.FenceIs returns false for
            // the character's cell and the arrow's direction.
            if(sh.Direction!=arrowTo) {
                if(!MapFence.FenceIs(sh.RetX, sh.RetZ, arrowTo)) {
                    sh.Direction=arrowTo;
                }
            }
        }
    }
}
