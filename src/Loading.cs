/*
 * Two-step scene switch. Setting Level stores the target name and loads the Loading scene. A
 * Loading component in that scene starts the asynchronous load of the target on its first Update.
 * Reading Level while no name is stored yields "Menu".
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    private bool load=false;
    private static string levelName=string.Empty;//Empty или если выбрано плохое имя
    public static string Level
    {
        get
        {
            if(levelName==string.Empty)
            {
                levelName="Menu";
            }
            return levelName;
        }
        set
        {
            levelName=value;
            Application.LoadLevel("Loading");
        }
    }
    
    private void Awake ()
    {
        useGUILayout=false;//No Debug Lag
    }
    
    private void Update ()
    {
        if(!load)
        {
            if(Level!=string.Empty)
            {
               Application.LoadLevelAsync(Level);
            }
            // Set after the first frame so the load is started only once.
            load=true;
        }
    }
}
