/*
 * A tile registered at its snapped grid cell that sends any character triggering it back the way
 * it came, swapping up with down and left with right.
 */
using UnityEngine;

public class ArrowTo4 : MonoBehaviour, IUnit, IUnitAction {

    public UnitTag TagUnit {
        get { return UnitTag.ArrowTo4; }
    }

    void Awake() {
        this.useGUILayout=false;
    }
    void Start() {
        Transform _transform = base.transform;
        int x, z;
        x = Mathf.RoundToInt(_transform.position.x);
        z = Mathf.RoundToInt(_transform.position.z);

        _transform.position = new Vector3(x, _transform.position.y, z);
        MapData.instance.AddData(x, z, this);
    }
    public void UnitAction(MonoBehaviour _mb) {
        Character sh = _mb as Character;
        if(sh!=null) {
            MoveTo moveTo = MoveTo.zero;

            if(sh.Direction==MoveTo.down) { moveTo=MoveTo.up; }
            if(sh.Direction==MoveTo.up) { moveTo=MoveTo.down; }
            if(sh.Direction==MoveTo.left) { moveTo=MoveTo.right; }
            if(sh.Direction==MoveTo.right) { moveTo=MoveTo.left; }
            // A direction that is none of the four leaves the character untouched. The reversal is
            // also skipped when MapFence.FenceIs returns true for the character's cell and the
            // reversed direction.
            if(moveTo!=MoveTo.zero) {
                if(sh.Direction!=moveTo) {
                    if(!MapFence.FenceIs(sh.RetX, sh.RetZ, moveTo)) {
                        sh.Direction=moveTo;
                    }
                }
            }
        }
    }
}
