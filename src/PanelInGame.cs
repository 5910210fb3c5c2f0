using UnityEngine;

/// <summary>
/// Панель на время игры
/// </summary>
public class PanelInGame : Panel
{
    #region OnClick

    /// <summary>
    /// Перезагрузить уровень
    /// </summary>
    protected virtual void ClickButtomRestartLevel(object obj)
    {
        BlockedAllButtom = true;
        Hide();
        ControllerScenes.LevelRestart();               
    }

    /// <summary>
    /// Выбор уровня
    /// </summary>
    protected virtual void ClickButtomSelectLevel(object obj)
    {
        ControllerScenes.LoadScene(ControllerScenes.SceneNameSelectLevel, false);
    }

    /// <summary>
    /// Настройки
    /// </summary>
    protected virtual void ClickButtomSettings(object obj)
    {
        PanelOptions.Add(true);
        Hide();
    }

    /// <summary>
    /// К игре
    /// </summary>
    protected virtual void ClickButtomBackToLevel(object obj)
    {
        BlockedAllButtom = true;
        ControllerGamePause.Pause = false;
        PanelBlackBack.SetAlpha = 0f;
        Hide();
    }

    #endregion
}
