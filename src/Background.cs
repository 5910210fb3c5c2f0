/*
 * Shows one backdrop per level. The style index from MapLevel.GetLevelStyle selects an entry of
 * objBack, the other entries are hidden, and the shown one gets a random yaw of 0, 90, 180 or 270
 * degrees.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public Transform[] objBack;
    static Background _this;

    void Awake()
    {
        _this = this;
        useGUILayout = false;
    }

    void Start()
    {
        Generate(SceneSelectLevel.Level);
    }

    void RotateBack(int id)
    {
        int i = Random.Range(0, 4);
        objBack[id].eulerAngles = new Vector3(0f, 90f * i, 0f);
    }

    void HideAll()
    {
        foreach (Transform t in objBack)
            GlobalBase.ShowObject(t, false);
    }

    void Show(int id)
    {
        GlobalBase.ShowObject(objBack[id], true);
    }

    public static void Generate(int level)
    {
        // Uses the instance stored in Awake, and objBack needs an entry for every style index.
        int l = MapLevel.GetLevelStyle(level);
        _this.HideAll();
        _this.Show(l);
        _this.RotateBack(l);

    }
}
