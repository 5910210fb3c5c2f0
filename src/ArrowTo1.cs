/*
 * A fixed arrow tile registered at its snapped cell in MapData. When a character triggers it, the
 * tile's yaw chooses the direction the character turns to, unless MapFence.FenceIs returns true
 * for that cell and direction.
 */
using UnityEngine;

public class ArrowTo1 : MonoBehaviour,IUnit,IUnitAction {

    public UnitTag TagUnit {
        get { return UnitTag.ArrowTo1; }
    }

    Transform _transform;

    void Awake() {
        this.useGUILayout=false;
    }
    void Start() {
        _transform=base.transform;
        int x, z;
        x=Mathf.RoundToInt(_transform.position.x);
        z=Mathf.RoundToInt(_transform.position.z);

        _transform.position=new Vector3(x, _transform.position.y, z);
        MapData.instance.AddData(x, z, this);
    }
    public void UnitAction(MonoBehaviour _mb) {
        Character sh = _mb as Character;
        if(sh!=null) {
            MoveTo moveTo=MoveTo.zero;
            // Only a yaw that rounds to exactly 0, 90, 180 or 270 maps to a direction; any other
            // angle leaves MoveTo.zero.
            int r = Mathf.RoundToInt(_transform.eulerAngles.y);
            if(r==0) { moveTo=MoveTo.up; }
            if(r==90) { moveTo=MoveTo.right; }
            if(r==180) { moveTo=MoveTo.down; }
            if(r==270) { moveTo=MoveTo.left; }

            if(sh.Direction!=moveTo) {
                if(!MapFence.FenceIs(sh.RetX, sh.RetZ, moveTo)) {
                    sh.Direction=moveTo;
                }
            }
        }
    }
}
