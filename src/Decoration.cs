/*
 * Static tile decoration. It registers itself in MapData at its rounded tile, hides the fence
 * there through MapFence and gets a shadow, then keeps its Animation playing while the game is in
 * play mode.
 */
using UnityEngine;

public class Decoration : MonoBehaviour, IUnit
{
    public Animation anim;
    private int x, z;
    private Transform _transform;

    void Awake()
    {
        useGUILayout = false;
    }

    void Start()
    {
        _transform = transform;
        x = Mathf.RoundToInt(transform.position.x);
        z = Mathf.RoundToInt(transform.position.z);
        MapData.instance.AddData(x, z, this);
        UnitActive = true;

        new CharacterShadow(_transform, 1.5f);
    }

    void Update()
    {
        // Restarts the clip whenever it finishes, so the clip loops only during play mode.
        if (anim != null)
        if (!anim.isPlaying)
        if (ControllerScenes.GameModePlay)
            anim.Play();
    }

    public bool UnitActive
    {
        set
        {
            if (value)
                MapFence.HideFenceSet(x, z);
            else
                MapFence.HideFenceDel(x, z);
        }
    }

    public UnitTag TagUnit
    {
        get{return UnitTag.Decoration;}
    }
}
