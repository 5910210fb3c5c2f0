/*
 * Places its object at a screen-relative point pushed along a camera ray, and can optionally turn
 * it relative to the camera. Both steps are redone whenever Display raises EventReplaceResolution.
 * It subscribes in Start, applies once immediately, and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class ElasticOnResolutioon : MonoBehaviour
{
    /// <summary>
    /// x and y divide the screen size to pick the screen point, and z is the distance along the
    /// camera ray; the default (1, 1, 3) gives the top-right corner three units out, while (2, 2,
    /// 3) gives the center.
    /// </summary>
    public Vector3 buttonAspectPosition=new Vector3(1, 1, 3);//Depend of Aspect
    public bool pointToCamera=false;
    public bool positionInEditor=false;
    
    private void Awake ()
    {
        useGUILayout=false;//No Debug Lag
    }
    
    private void Start ()
    {
        Display.EventReplaceResolution+=new MyEventHandler(UpdateResolution);
        UpdateResolution(null);
    }
    
    private void Update ()
    {
        // Recomputes the position every frame so it can be tuned live while playing.
        if(positionInEditor)
        {
            ButtonAspect();
        }
    }
    
    private void UpdateResolution (object obj)
    {
        ButtonAspect();
        PointToCamera();
    }
    //Look button to Camera
    private void PointToCamera()
    {
        if(pointToCamera)
        {
            transform.LookAt(Camera.main.transform.position);
            // After LookAt aims the forward axis at the camera, the local yaw is turned by 180
            // degrees and the roll is zeroed.
            transform.localEulerAngles=new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y-180, 0);
        }
    }
    
    private void ButtonAspect()
    {
        float x=Display.Width/buttonAspectPosition.x; //for up left corner * -1
        float y=Display.Height/buttonAspectPosition.y;
        Ray ray=Camera.mainCamera.ScreenPointToRay(new Vector3(x, y, 0));
        transform.position=ray.GetPoint(buttonAspectPosition.z);
    }

    private void OnDestroy ()
    {
        Display.EventReplaceResolution-=new MyEventHandler(UpdateResolution);
    }
    
}
