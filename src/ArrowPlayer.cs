/*
 * Handles the player's direction arrows. ArrowCikl is a static input step: a press on an empty
 * floor tile places a new arrow, a press and release on the same arrow tile removes it, and a drag
 * away from the pressed tile turns it to a new facing. Each placed arrow registers itself in
 * MapData at its rounded tile and eases its model toward its facing. It removes itself when its
 * floor is gone, when a remove-all flag is raised or when the level is cleared. When a character
 * stopping on the tile calls UnitAction, the arrow turns that character, and ArrowCost keeps the
 * on-screen remaining count in step.
 */
using UnityEngine;

public class ArrowPlayer : MonoBehaviour, IUnit, IUnitAction
{
    /// <summary>
    /// Limit used for the counter display, where remaining = ARROW_MAX - ArrowCost; ArrowAdd checks
    /// the same limit.
    /// </summary>
    public const int ARROW_MAX = 5;
    private int posX, posZ;
    private float turnToAngle, myAngle;
    private MoveTo _arrowTo;
    private bool _accessIsClosed;
    private Transform _transform;

    public float GetPosX
    {
        get { return posX; }
    }

    public float GetPosZ
    {
        get { return posZ; }
    }

    /// <summary>
    /// Counts the arrows on the board and is stored in GlobalBase. Every change refreshes the 3D
    /// counter unless the level allows unlimited arrows; for example, setting it to 3 shows 5 - 3 =
    /// 2.
    /// </summary>
    public static int ArrowCost
    {
        get{return GlobalBase.instance.arrowCost;}
        set
        {
            GlobalBase.instance.arrowCost = value;
            if (!SceneLevels.thisLink.arrowInfinitely)
                ControllerArrows.thisLink.my3DGuiNumberArrow.SetNumber(
                        ARROW_MAX - GlobalBase.instance.arrowCost);
        }
    }

    public MoveTo ArrowTo
    {
        get{return _arrowTo;}
        set{_arrowTo = value;}
    }

    public bool accessIsClosed
    {
        get{return _accessIsClosed;}
        set{_accessIsClosed = value;}
    }

    public UnitTag TagUnit
    {
        get{return UnitTag.ArrowPlayer;}
    }

    void Awake()
    {
        useGUILayout = false;
    }

    /// <summary>
    /// Snaps the arrow to the whole-number tile under it so MapData lookups by rounded coordinates
    /// find it; an arrow at (2.4, y, 3.6) becomes (2, y, 4).
    /// </summary>
    void Start()
    {
        _transform = transform;
        posX = Mathf.RoundToInt(_transform.position.x);
        posZ = Mathf.RoundToInt(_transform.position.z);
        _transform.position = new Vector3(posX, _transform.position.y, posZ);

        MapData.instance.AddData(posX, posZ, this);

        Sound.Play(ControllerAudio.thisLink.clipArrowAdd);

        // The static event holds a reference to this arrow until DoEvent unsubscribes it.
        MapLevel.EventClearLevel += DoEvent;
    }

    void Update()
    {
        // While accessIsClosed is set the arrow keeps its current yaw. Otherwise, each frame, it
        // closes 10 x deltaTime of the gap toward up 0, right 90, down 180 or left 270 degrees.
        if (!accessIsClosed)
        {
            turnToAngle = 0f;
            if (ArrowTo == MoveTo.up)
                turnToAngle = 0f;
            if (ArrowTo == MoveTo.right)
                turnToAngle = 90f;
            if (ArrowTo == MoveTo.down)
                turnToAngle = 180f;
            if (ArrowTo == MoveTo.left)
                turnToAngle = 270f;
            myAngle = Mathf.LerpAngle(_transform.eulerAngles.y, turnToAngle,
                        10f * Time.deltaTime);
            _transform.eulerAngles = new Vector3(0f, myAngle, 0f);
        }
        // An arrow whose tile loses its floor is removed with the usual effect and refund.
        if (!MapFloor.FloorIs(posX, posZ))
            ArrowRemove(posX, posZ);

        // Each arrow removes itself in its own Update. The removal that brings ArrowCost back to 0
        // lowers the shared flag, so the last arrow ends the sweep.
        if (GlobalBase.instance.arrowAllRemove)
        {
            ArrowRemove(posX, posZ);
            if (ArrowCost == 0)
                GlobalBase.instance.arrowAllRemove = false;
        }
    }

    /// <summary>
    /// A character calls this when it stops on this tile and lists ArrowPlayer among its reactions.
    /// The turn is skipped if the character already faces this way, or if MapFence.FenceIs returns
    /// true for the character's tile and this direction.
    /// </summary>
    public void UnitAction(MonoBehaviour _mb)
    {
        Character go = _mb as Character;
        if (go != null)
        if (go.Direction != ArrowTo &&
            !MapFence.FenceIs(go.RetX, go.RetZ, ArrowTo))
            go.Direction = ArrowTo;
    }

    public void DoEvent(object o)
    {
        // Unsubscribes first so the static event no longer refers to this arrow once it is
        // destroyed; the level clear-up skips the deletion effect.
        MapLevel.EventClearLevel -= DoEvent;
        ArrowRemoveNoFx(posX, posZ);
    }

    public void Remove()
    {
        ArrowRemove(posX, posZ);
    }

    public static void ArrowCikl()
    {
        // A press on an empty tile places an arrow and raises arrowClickIn, so the release of that
        // same press does not take the arrow back off. The pressed tile is stored either way, and
        // the later release and drag checks compare against it.
        if (ControllerInput.Pick)
        {
            int x = Mathf.RoundToInt(ControllerInput.PickIn.x);
            int z = Mathf.RoundToInt(ControllerInput.PickIn.z);
            GlobalBase.instance.arrowClickInX = x;
            GlobalBase.instance.arrowClickInZ = z;

            if (GlobalBase.instance.arrowClickInX == x &&
                GlobalBase.instance.arrowClickInZ == z &&
                MapData.instance.Data(x, z) == null)
            {
                ArrowAdd(x, z);
                GlobalBase.instance.arrowClickIn = true;
            }
        }
        // A release removes the arrow only if the press began on the same tile, that press did not
        // just place it, and accessIsClosed is not set; arrowClickIn is cleared on every release.
        if (ControllerInput.PickEnd)
        {
            int x = Mathf.RoundToInt(ControllerInput.PickIn.x);
            int z = Mathf.RoundToInt(ControllerInput.PickIn.z);
            if (!GlobalBase.instance.arrowClickIn &&
                GlobalBase.instance.arrowClickInX == x &&
                GlobalBase.instance.arrowClickInZ == z &&
                MapData.instance.Data(x, z) != null &&
                MapData.instance.Data(x, z).TagUnit == UnitTag.ArrowPlayer)
            {
                ArrowPlayer a = MapData.instance.Data(x, z) as ArrowPlayer;
                if (!a.accessIsClosed)
                    ArrowRemove(x, z);
            }
            GlobalBase.instance.arrowClickIn = false;
        }

        // While the pointer is held, dragging away from the pressed tile turns the arrow toward
        // the drag.
        if (ControllerInput.Picking)
        {
            ArrowRotateTo();
        }
    }

    /// <summary>
    /// Does nothing unless the tile holds an ArrowPlayer. Otherwise it spawns the deletion effect,
    /// destroys the object, clears the MapData cell and takes one off ArrowCost.
    /// </summary>
    public static void ArrowRemove(int x, int z)
    {
        if (MapData.instance.Data(x, z) != null &&
            MapData.instance.Data(x, z).TagUnit == UnitTag.ArrowPlayer)
        {
            GameObject.Instantiate(
                                ControllerObjectLoad.ArrowClickDel,
                                new Vector3(x, 0.02f, z),
                                new Quaternion());

            ArrowPlayer a = MapData.instance.Data(x, z) as ArrowPlayer;
            GameObject.Destroy(a.gameObject);
            MapData.instance.DelData(x, z);
            --ArrowCost;
        }
    }

    /// <summary>
    /// Performs the same removal and refund as ArrowRemove, but without spawning the deletion
    /// effect.
    /// </summary>
    public static void ArrowRemoveNoFx(int x, int z)
    {
        if (MapData.instance.Data(x, z) != null &&
            MapData.instance.Data(x, z).TagUnit == UnitTag.ArrowPlayer)
        {
            ArrowPlayer a = MapData.instance.Data(x, z) as ArrowPlayer;
            GameObject.Destroy(a.gameObject);
            MapData.instance.DelData(x, z);
            --ArrowCost;
        }
    }

    private static void ArrowRotate(ArrowPlayer arrow)
    {
        if (arrow.ArrowTo < MoveTo.left)
            ++arrow.ArrowTo;
        else
            arrow.ArrowTo = MoveTo.up;
    }

    private static void ArrowRotateTo()
    {
        int x = Mathf.RoundToInt(ControllerInput.PickIn.x);
        int z = Mathf.RoundToInt(ControllerInput.PickIn.z);
        if (MapData.instance.Data(GlobalBase.instance.arrowClickInX,
            GlobalBase.instance.arrowClickInZ) != null &&
            MapData.instance.Data(GlobalBase.instance.arrowClickInX,
            GlobalBase.instance.arrowClickInZ).TagUnit == UnitTag.ArrowPlayer)
        if (GlobalBase.instance.arrowClickInX != x ||
            GlobalBase.instance.arrowClickInZ != z)
        {
            ArrowPlayer arrow = MapData.instance.Data
                                (GlobalBase.instance.arrowClickInX,
                                GlobalBase.instance.arrowClickInZ) as ArrowPlayer;
            
            // Atan2 of (dx, dz) from the pressed tile gives the drag angle in radians, with 0
            // pointing along +z, and the sectors split near ±0.75 and ±2.25. For example, pressing
            // (2, 3) and dragging to (2.1, 4) gives about 0.1, so the arrow points down, which is
            // the +z direction Moving.Step uses.
            float toDir = Mathf.Atan2(ControllerInput.PickIn.x - GlobalBase.instance.arrowClickInX,
                        ControllerInput.PickIn.z - GlobalBase.instance.arrowClickInZ);

            if (toDir > -0.75f && toDir < 0.75f)
                arrow.ArrowTo = MoveTo.down;
            if (toDir >= 0.75f && toDir < 2.25f)
                arrow.ArrowTo = MoveTo.left;
            if (toDir >= 2.25f || toDir < -2.25f)
                arrow.ArrowTo = MoveTo.up;
            if (toDir <= -0.75f && toDir >= -2.25f)
                arrow.ArrowTo = MoveTo.right;
        }
    }

    /// <summary>
    /// Without unlimited arrows, a sixth placement is refused and clipArrowEnd plays. A placement
    /// also needs floor and an empty MapData cell; it then spawns the arrow object and the click
    /// effect at y 0.02 and counts one more arrow.
    /// </summary>
    private static void ArrowAdd(int x, int z)
    {
        bool t = false;
        if (!SceneLevels.thisLink.arrowInfinitely)
        {
            if (ArrowCost < ARROW_MAX) t = true;
            else Sound.Play(ControllerAudio.thisLink.clipArrowEnd);
        }
        else t = true;
        if (t)
        if (MapFloor.FloorIs(x, z) && MapData.instance.Data(x, z) == null)
        {
            GameObject o = (GameObject)GameObject.Instantiate(
                            ControllerObjectLoad.ArrowLight);
            o.transform.position = new Vector3(x, 0.02f, z);
            GameObject.Instantiate(
                        ControllerObjectLoad.ArrowClick,
                        new Vector3(x, 0.02f, z),
                        new Quaternion());
            ++ArrowCost;
        }

    }
}
