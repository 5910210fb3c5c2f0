/*
 * Grid movement base for characters. It keeps a facing among four directions, moves the transform
 * along it by speed each tick, and eases the yaw toward that facing. Distance is counted in
 * stepComlite so callers know when a one-unit tile step is done. It also controls the run
 * animation speed, including a timed fast mode, and exposes the position both raw and rounded to
 * tiles.
 */
using UnityEngine;

public abstract class Moving : MonoBehaviour
{
    public MoveTo moveTo;
    private float animSpeed = 2.5f;
    private float speed = 1f;
    protected Transform _transform;
    private bool stop;
    private MoveTo direction = MoveTo.left;
    private bool center;
    public float someScale;
    private float animTimeFast;
    private float animTimeFastC;
    private float stepComlite;
    private float localSize;
    private bool immortality;
    private int posGoToX;
    private int posGoToZ;

    void Awake()
    {
        useGUILayout = false;
    }

    //АНИМАЦИЯ
    void AnimSpeedDef()
    {
        animation["run"].speed = animSpeed;
    }
    //Запуск анимации с другой частотой
    void AnimTimeFastCikl()
    {
        // Counts time since AnimTimeFast and returns the run speed to animSpeed once the set
        // duration passes; it runs only from Step, so the timer advances only while walking.
        animTimeFast += Time.deltaTime;
        if (animTimeFast >= animTimeFastC)
        {
            AnimSpeedDef();
        }
    }

    protected void StartMoving()
    {
        _transform = transform;
        // The placed yaw picks the starting facing: 180 is up, 90 left, 270 right and 0 down; any
        // other angle keeps the default, left.
        int angle = Mathf.RoundToInt(_transform.eulerAngles.y);
        if (angle == 180) Direction = MoveTo.up;
        if (angle == 90) Direction = MoveTo.left;
        if (angle == 270) Direction = MoveTo.right;
        if (angle == 0) Direction = MoveTo.down;
        // A zero someScale is taken from the transform's x scale, so the collision radius and the
        // shadow use the placed size.
        if (someScale == 0)
        {
            localSize = _transform.localScale.x;
            someScale = localSize;
        }
        else localSize = someScale;
    }

    protected bool ToCenter
    {
        get{return center;}
        set{center = value;}
    }

    public float Speed // получение и установка скорости
    {
        get { return speed; }
        set { speed = value; }
    }

    protected float SpeedMove
    {
        get { return speed; }
        set { speed = value; }
    }

    protected float StepComliting
    {
        get { return stepComlite; }
        set { stepComlite = value; }
    }

    protected float LocalSize
    {
        get{return localSize;}
    }

    //Движение
    protected void Step()
    {
        AnimTimeFastCikl();
        // Facings map to world axes: up is -z, down +z, left +x and right -x. At Speed 1.8, one
        // tile of 1 unit takes about 0.56 s.
        float moveTo = speed * Time.deltaTime;
        if (direction == MoveTo.up) _transform.position =
            new Vector3(_transform.position.x, _transform.position.y,
                _transform.position.z - moveTo);
        if (direction == MoveTo.down) _transform.position =
            new Vector3(_transform.position.x, _transform.position.y,
                _transform.position.z + moveTo);
        if (direction == MoveTo.left) _transform.position =
            new Vector3(_transform.position.x + moveTo, _transform.position.y,
                _transform.position.z);
        if (direction == MoveTo.right) _transform.position =
            new Vector3(_transform.position.x - moveTo, _transform.position.y,
                _transform.position.z);
        stepComlite += moveTo;
    }

    protected void SetSortPosition()
    {
        // Snaps to the tile last given to SetPositionGoTo and forces y to 0, discarding any
        // overshoot from the step.
        _transform.position = new Vector3(posGoToX, 0f, posGoToZ);
    }

    public void SetPositionGoTo(int x, int z)
    {
        posGoToX = x;
        posGoToZ = z;
    }

    //Вращение
    protected void Turn()
    {
        // The target yaws match StartMoving's mapping, with right given as -90, the same as 270;
        // the easing rate scales with speed.
        float angleTarget = 0;
        if (direction == MoveTo.up) angleTarget = 180f;
        if (direction == MoveTo.left) angleTarget = 90f;
        if (direction == MoveTo.right) angleTarget = -90f;
        if (direction == MoveTo.down) angleTarget = 0f;
        float y = Mathf.LerpAngle(_transform.eulerAngles.y, angleTarget, speed * 3f * Time.deltaTime);
        _transform.eulerAngles = new Vector3(_transform.eulerAngles.x, y, _transform.eulerAngles.z);
    }


    public bool Stop // получение и установка Стопа и анимации
    {
        get { return stop; }
        set
        {
            // Setting Stop also stops the Animation, and clearing it plays the default clip.
            stop = value;
            if (value) animation.Stop();
            else animation.Play();
        }
    }

    public MoveTo Direction // получение и установка мувТо (направления движения)
    {
        get { return direction; }
        set { direction = value; }
    }

    /// <summary>
    /// For example, AnimTimeFast(0.5, 4) runs the run clip at speed 4 for 0.5 s of walking, then
    /// returns it to 2.5.
    /// </summary>
    public void AnimTimeFast(float time, float aspeed)
    {
        animTimeFast = 0;
        animTimeFastC = time;
        animation["run"].speed = aspeed;
    }

    public void StepBack() // Смещение назад
    {
        // Moves against the facing at speed / 1.7 and takes that distance off stepComlite, so the
        // tile step takes longer to complete. At Speed 1.8 this is about 1.06 units per second
        // backward against 1.8 forward.
        float moveTo = speed / 1.7f * Time.deltaTime;//Замедление шага
        if (direction == MoveTo.up) _transform.position =
            new Vector3(_transform.position.x, _transform.position.y,
                _transform.position.z + moveTo);
        if (direction == MoveTo.down) _transform.position =
            new Vector3(_transform.position.x, _transform.position.y,
                _transform.position.z - moveTo);
        if (direction == MoveTo.left) _transform.position =
            new Vector3(_transform.position.x - moveTo, _transform.position.y,
                _transform.position.z);
        if (direction == MoveTo.right) _transform.position =
            new Vector3(_transform.position.x + moveTo, _transform.position.y,
                _transform.position.z);
        stepComlite -= moveTo;
    }

    public bool Immortality
    {
        get{return immortality;}
        set{immortality = value;}
    }

    public bool Center
    {
        get { return center; }
        set { center = value; }
    }

    public float RetXf
    {
        get { return _transform.position.x; }
    }

    public float RetZf
    {
        get { return _transform.position.z; }
    }

    public int RetX
    {
        // Rounded tile coordinates used for MapData, MapFloor and MapFence lookups;
        // Mathf.RoundToInt rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
        get { return Mathf.RoundToInt(_transform.position.x); }
    }

    public int RetZ
    {
        get { return Mathf.RoundToInt(_transform.position.z); }
    }

    public Vector3 RetVector3
    {
        get {return _transform.position;}
    }
}
