using UnityEngine;
using System.Collections.Generic;

public static class Display
{
    private const float ASPECT_MIN=1.25f;
    private const float ASPECT_MAX=1.777778f;
    
    private static readonly Resolution[] resolutions=Screen.resolutions;//all device resolutions
    private static Resolution[] listGameResolutions;
    
    public static event MyEventHandler EventReplaceResolution;
    
    //recalculates dimensions and position the camera-rendered ui
    public static Rect GetRectForResolution(Vector3 point, float sizeX, float sizeY)
    {
        float x;
        float y;
        float w;
        float h;

        Vector3 v=Camera.mainCamera.WorldToScreenPoint(point);
        w=Width/sizeX;
        h=Height/sizeY;
        x=v.x-w*0.5f;
        y=Height-(v.y+h*0.5f);
        return new Rect(x, y, w, h);
    }
    //to display more comfortable
    public static Resolution[] Resolutions()
    {
        ScanResolutionForGame();
        return listGameResolutions;
    }
    //creatig avaible resolutions for Game
    private static void ScanResolutionForGame()
    {
        if(listGameResolutions==null)//screens ratio from 5:4 to 16:9
        {
            List<Resolution> listResol=new List<Resolution>();
            foreach(var res in resolutions)
            {
                float r=(float)res.width/res.height;
                if(r>=ASPECT_MIN && r<=ASPECT_MAX)
                {
                    listResol.Add(res);
                }
            }
            listGameResolutions=new Resolution[listResol.Count];
            for(int i=0; i<listGameResolutions.Length; i++)
            {
                listGameResolutions[i]=listResol[i];
            }
        }
    }
    //call for all objects, which contained Rect, which dependent from ResolutionDisplay
    public static void DoReplaceResolution()
    {
        UpdateFOV();
        if(EventReplaceResolution!=null)
        {
            EventReplaceResolution(null);
        }
    }
    //Set game resolution
    private static bool ResolReplace=false;//For prevention call event resolution on end Fram
    private static int resolutionReplaceFram=0;//To event appear earlier added method
    public static void SetResolution(int width, int height, bool fullscreen)
    {
        resolutionReplaceFram=Time.frameCount;
        ResolReplace=false;
        Screen.SetResolution(width, height, fullscreen);
    }
    
    public static float Width
    {
        get {return Screen.width;}
    }
    
    public static float Height
    {
        get {return Screen.height;}
    }
    
    public static float Aspect
    {
        get {return (float)Screen.width/Screen.height;}
    }
    //recomendet call from global update
    public static void UpdateReplaceResolution()
    {
        if(!ResolReplace && resolutionReplaceFram<Time.frameCount)
        {
            ResolReplace=true;
            DoReplaceResolution();
        }
    }
    //Check resolution on exists
    public static bool ResolutionIs(int width, int height)
    {
        Resolution[] resos=Resolutions();
        foreach(var r in resos)
        {
            if(r.width==width && r.height==height)
            {
                return true;
            }
        }
        return false;
    }
    //Update camera FOV for differencial devices
    public static void UpdateFOV()
    {
        if(Application.loadedLevelName!=ControllerScenes.SceneNamePlayLevels)
        {
            const float minFOV=9.6f;//if aphect 16:9
            const float maxFOV=13.6f;//if aphect 5:4
            const float dAspect=ASPECT_MAX-ASPECT_MIN;
            float a=(Aspect-ASPECT_MIN)/dAspect;
            float fov=Mathf.Lerp(maxFOV, minFOV, a);
            Camera.mainCamera.fov=fov;
        }
        else
        {
            Camera.mainCamera.fov=11.5f;
        }
    }
}
