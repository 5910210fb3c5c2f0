/*
 * Dimming layer behind menus, driven through static fields: Awake stores this instance's renderer
 * and material, Start hides it, and SetAlpha shows it for non-zero alpha, hides it at zero and
 * writes black with that alpha into _TintColor.
 */
using UnityEngine;

/// <summary>
/// Панель позади всех окон и меню
/// </summary>
public class PanelBlackBack : MonoBehaviour 
{
    private static Renderer _renderer;
    private static Material _renMat;

    void Awake()
    {
        useGUILayout = false;
        _renderer = renderer;
        _renMat = _renderer.material;
    }

    void Start()
    {
        _renderer.enabled = false;
    }

    /// <summary>
    /// Установка прозрачности панели
    /// </summary>
    public static float SetAlpha
    {
        set
        {
            if (value != 0)
                _renderer.enabled = true;
            else
                _renderer.enabled = false;

            _renMat.SetColor("_TintColor", new Color(0f, 0f, 0f, value));
        }
    }
}
