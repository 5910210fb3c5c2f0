/*
 * Copies the inspector-set name into the static PlayerName during Awake; Profile uses this value
 * to name a default first player.
 */
using UnityEngine;

public class Localization : MonoBehaviour
{
    public string _playerName;
    #region Statics
    public static string PlayerName="Player";
    #endregion
    
    private void Awake ()
    {
        PlayerName=_playerName;
    }
}
