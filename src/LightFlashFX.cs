/*
 * Produces a brief point-light flash: Create builds a new object at the given position with a
 * Light of the given color and range and adds this component, whose Update destroys the object
 * once summed frame time exceeds 0.05 seconds.
 */
using UnityEngine;

/// <summary>
/// Разные скриптовые эффекты
/// </summary>
public class LightFlashFX : MonoBehaviour
{
    #region Эффект короткого лайта от взрыва или выстрела

    void Awake()
    {
        useGUILayout = false;
    }


    private const float TIME = 0.05f;
    private float time;

    private void Update()
    {
        if (time > TIME)
            Destroy(gameObject);

        // Added after the check, so destruction happens on the frame after the total passes TIME.
        time += Time.deltaTime;
    }

    /// <summary>
    /// Создать короткую вспышку
    /// </summary>
    /// <param name="v"></param>
    /// <param name="color"></param>
    /// <param name="range"></param>
    static public void Create (Vector3 v, Color color, float range)
    {
        GameObject go = new GameObject("LightFlashFX");
        go.AddComponent<Light>().type = LightType.Point;
        go.light.color = color;
        go.light.range = range;
        go.transform.position = v;
        go.AddComponent<LightFlashFX>();
    }

    #endregion
}
