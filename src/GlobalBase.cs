/*
 * Holds game counters for arrows, sheep, enemies and coins on a lazily created singleton object.
 * It also offers static helpers for distances and for child visibility. The instance is made on
 * first access and torn down by Clear, after which the next access builds a fresh one with every
 * counter back at its field default.
 */
using UnityEngine;

public class GlobalBase : MonoBehaviour
{
    #region Singleton
    private static GlobalBase _instance; //Protect singletion
    public static GlobalBase instance
    {
        get
        {
            if (_instance == null)
            {
                // Creates a new GameObject named GlobalBase the first time anything reads
                // instance.
                _instance = new GameObject("GlobalBase").AddComponent<GlobalBase>();
            }
            return _instance;
        }
    }
    #endregion Singleton
    
    public int arrowCost=0;
    public int arrowClickInX;
    public int arrowClickInZ;
    public Vector3 arrowVectorClickIn;
    public bool arrowClickIn;
    public bool arrowAllRemove=false;
    
    //level1.1
    public int SheepsCount=0;
    public int SheepCountRemove=0;
    public int SheepCountFinish=0;
    public bool sheepInFinish;
    //level1.2 +
    public int EnemyCount=0;
    public int EnemyCountRemove=0;
    //level1.x +
    public int CoinsAmount=0;
    public int CoinsAmountTake=0;
    
    //its call may be one
    private void Awake()
    {
        useGUILayout=false;//No Debug Lag
    }
    
    /* Statics Methods *********/
    //Use it! No GC!!
    private static Vector3 v1=new Vector3();
    private static Vector3 v2=new Vector3();
    /// <summary>
    /// The Distance overloads fill two shared static vectors and measure between them; the shorter
    /// forms zero the unused axes, so Distance(1, 4) returns 3.
    /// </summary>
    public static float Distance(float x1, float y1, float z1, float x2, float y2, float z2)
    {
        v1.x=x1;
        v1.y=y1;
        v1.z=z1;
        v2.x=x2;
        v2.y=y2;
        v2.z=z2;
        return Vector3.Distance(v1, v2);   
    }
    public static float Distance(float x1, float y1, float x2, float y2)
    {
        v1.x=x1;
        v1.y=y1;
        v1.z=0;
        v2.x=x2;
        v2.y=y2;
        v2.z=0;
        return Vector3.Distance(v1, v2);   
    }
    public static float Distance(float x1, float x2)
    {
        v1.x=x1;
        v1.y=0;
        v1.z=0;
        v2.x=x2;
        v2.y=0;
        v2.z=0;
        return Vector3.Distance(v1, v2);   
    }
    public static float Distance(Vector3 v1, Vector3 v2)
    {
        return Vector3.Distance(v1, v2);   
    }
    public static void ShowObject(Transform trans, bool flag)
    {
        // Only direct children of trans are touched; trans itself and deeper descendants keep
        // their renderer state.
        foreach (Transform t in trans)
        {
            if(t.renderer!=null)
            {
                t.renderer.enabled=flag;
            }
        }
    }
    public static void Clear()//For LevelSelecttor Restart
    {
        if (_instance != null)
        {
            var go = _instance.gameObject;
            // The field is nulled before Destroy because Destroy completes at the end of the
            // frame, and a read of instance in between would otherwise still return the dying
            // object.
            _instance = null;
            Destroy(go);
        }
    }
}
