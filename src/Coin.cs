/*
 * A pickup that spins at 80 degrees per second and adds itself to the level's coin total on Start.
 * When a Moving tagged "Sheep" comes within 0.5 of it, the coin plays a sound, spawns an effect,
 * counts the pickup and destroys itself.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
    void Awake() {
        this.useGUILayout=false;
    }
    Transform _transform;
    void Start() {
        _transform=this.transform;
        GlobalBase.instance.CoinsAmount++;
        new CharacterShadow(_transform,1);
    }
    void Update() {
        _transform.Rotate(0, 80*Time.deltaTime, 0);
        CollisionPoints();
    }
    private void CollisionPoints() {

        Moving mov = MyCollision.Scan(this.transform.position, 0.5f);
        if(mov!=null) {
            if(mov.gameObject.tag=="Sheep") {
                ContactSheep();
            }
        }
    }
    void ContactSheep() {
        Sound.Play(ControllerAudio.thisLink.clipCoin);
        Instantiate(ControllerObjectLoad.Plasma1,_transform.position,new Quaternion());
        GlobalBase.instance.CoinsAmountTake++;
        Destroy(this.gameObject);
    }
}
