/*
 * A lazily created singleton that holds per-cell tables keyed by Vector3(x, 0, z): units placed on
 * the grid, plus floor and fence tables. Units register on Start through AddData and are looked up
 * through Data. Clear drops the instance, so the next access builds a fresh, empty one.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapData : MonoBehaviour
{
    #region Singlton

    static MapData _instance = null;

    public static MapData instance
    {
        get {
            // The first access from anywhere creates a new GameObject carrying this component, so
            // callers never receive null.
            if (_instance == null) {
                _instance = new GameObject("MapData").AddComponent<MapData>();
                
            }
            return _instance;
        }
    }

    #endregion

    void Awake()
    {
        this.useGUILayout = false;
    }

    public Dictionary<Vector3, IUnit> data = new Dictionary<Vector3, IUnit>();
    public Dictionary<Vector3, bool> floor = new Dictionary<Vector3, bool>();
    public Dictionary<Vector3, MonoBehaviour> floorMonoBeh = new Dictionary<Vector3, MonoBehaviour>();

    public Dictionary<Vector3, bool>[] fence = new Dictionary<Vector3, bool>[] {
        new Dictionary<Vector3, bool>(),
        new Dictionary<Vector3, bool>(),
        new Dictionary<Vector3, bool>(),
        new Dictionary<Vector3, bool>()
    };

    public Dictionary<Vector3, bool>[] hideFence = new Dictionary<Vector3, bool>[] {
        new Dictionary<Vector3, bool>(),
        new Dictionary<Vector3, bool>(),
        new Dictionary<Vector3, bool>(),
        new Dictionary<Vector3, bool>()
    };

    #region Data

    /// <summary>
    /// Вернуть данные по координатам
    /// </summary>
    public IUnit Data(int x, int z)
    {
        var pos = new Vector3(x, 0, z);
        // An empty cell returns null rather than throwing.
        if (data.ContainsKey(pos)) {
            return data[pos];
        } else {
            return null;
        }
    }

    /// <summary>
    /// Добавить данные на карту
    /// </summary>
    public void AddData(int x, int z, IUnit dataMap)
    {
        var pos = new Vector3(x, 0, z);
        // The first unit registered at a cell keeps it; later AddData calls for the same cell are
        // ignored.
        if (!data.ContainsKey(pos)) {
            data.Add(pos, dataMap);
        }
    }

    /// <summary>
    /// Удалить данные с карты
    /// </summary>
    public void DelData(int x, int z)
    {
        var pos = new Vector3(x, 0, z);
        if (data.ContainsKey(pos)) {
            data.Remove(pos);
        }
    }

    #endregion

    public static void Clear() {
        if(_instance!=null) {
            GameObject go=_instance.gameObject;
            // The reference is dropped before Destroy, which Unity defers to the end of the frame.
            // Any access later in the same frame therefore already gets a new instance.
            _instance=null;
            Destroy(go);
        }
    }
}
