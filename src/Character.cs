/*
 * Shared walking behaviour built on Moving. Subclasses call Go from FixedUpdate, which alternates
 * between walking one tile and standing on a tile centre. While standing, the character looks up
 * the unit on its rounded tile in MapData, lets listed units act on it through IUnitAction, and
 * asks ToGoing whether it can move on. Every tick it also checks for missing floor; if the floor
 * is gone, the character becomes a falling rigidbody and is removed after half a second.
 * Characters register with MyCollision so that followers can keep their distance.
 */
using UnityEngine;

public abstract class Character : Moving
{
    protected bool activateMove;
    Transform[] transComp;
    /// <summary>
    /// step is true while walking between tiles and false while standing on a centre; droping is
    /// set once the floor is gone and is never cleared.
    /// </summary>
    bool step, droping;
    protected CharacterShadow shadow;
    float dropTime, pauseMove;
    UnitTag[] reactionUnit;
    bool targetBlaster;

    /// <summary>
    /// Must run from a subclass Start. It fixes the starting direction and size, registers with
    /// MyCollision, and creates a shadow scaled to 1.5 x someScale.
    /// </summary>
    protected void StartCharacter()
    {
        StartMoving();
        transComp = GetComponentsInChildren<Transform>();
        MyCollision.Add(this);
        shadow = new CharacterShadow(this.gameObject.transform, someScale * 1.5f);

    }

    public void ActivateMove()
    {
        activateMove = true;
        Stop = false;
    }

    protected UnitTag[] AddReactionUnit
    {
        set{reactionUnit = value;}
    }

    protected void Go()
    {
        if (activateMove)
        {
            if (!Stop)
            {
                if (step)
                    CharacterGoing();
                if (!step)
                    CharacterStoping();
            }
            CharacterDroping();
        }
    }

    /// <summary>
    /// Once one unit has been covered, the position snaps to the SetPositionGoTo target and the
    /// character switches to standing; ToCenter is true only on that snapping tick.
    /// </summary>
    private void CharacterGoing()
    {
        ToCenter = false;
        Step();
        if (StepComliting >= 1f)
        {
            step = !step;
            StepComliting = 0f;
            SetSortPosition();
            ToCenter = true;
        }
        Turn();
        MoveBack();
    }

    private void CharacterStoping()
    {
        // AddReactionUnit must be set before the first stop, because ReactionIs loops over it;
        // InStopOnAction runs for every unit found, whether listed or not.
        IUnit u = MapData.instance.Data(RetX, RetZ);
        if (u != null)
        {
            if (ReactionIs(u.TagUnit))
            {
                IUnitAction go = u as IUnitAction;
                if (go != null)
                    go.UnitAction(this);
            }
            InStopOnAction(u.TagUnit);
        }

        bool toGoing = false;
        // A pause set through PauseGoingInStop holds the character in place and counts down, and
        // NotRoad is called on each tick of the pause.
        if (pauseMove <= 0f)
            toGoing = ToGoing();
        if (pauseMove > 0f)
        {
            toGoing = false;
            pauseMove -= Time.deltaTime;
        }

        if (toGoing)
        {
            step = !step;
            YesRoad();
        }
        else
        {
            NotRoad();
        }
    }

    public virtual void NotRoad()
    {       
    }
    public virtual void YesRoad()
    {
    }

    protected float PauseGoingInStop
    {
        set{pauseMove = value;}
    }

    private void CharacterDroping()
    {
        if (DropCikl())
        if (shadow != null)
        {
            shadow.Remove();
            shadow = null;
        }
    }

    public virtual void InStopOnAction(UnitTag tag)
    {
    }

    private bool ReactionIs(UnitTag tag)
    {
        foreach (UnitTag u in reactionUnit)
        if (u == tag)
            return true;
        return false;
    }

    /// <summary>
    /// By default the tile under the character must have floor and MapFence.FenceIsTurn must allow
    /// the move.
    /// </summary>
    public virtual bool ToGoing()
    {
        return MapFloor.FloorIs(RetX, RetZ) && MapFence.FenceIsTurn(this);
    }
    
    /// <summary>
    /// Returns false and leaves the character in place while Immortality is set, which is the case
    /// during the first half second of a fall.
    /// </summary>
    public bool RemoveCharacter()
    {
        if (!Immortality)
        {
            RemoveCharacterIn();
            MyCollision.Del(this);
            Destroy(gameObject);
            return true;
        }
        return false;
    }

    protected virtual void RemoveCharacterIn()
    {
    }

    public bool ShowCharacter
    {
        set
        {
            shadow.Show = value;
            foreach (Transform t in transComp)
            {
                if (t.renderer != null)
                    t.renderer.enabled = value;
            }
        }
    }

    /// <summary>
    /// Backs off while away from a tile centre if another moving character with the same GameObject
    /// tag and heading is within LocalSize and ahead of it. For example, heading down (+z) with
    /// self at z 2.3 and the other at z 2.6: 2.3 &lt;= 2.6, so this one steps back.
    /// </summary>
    public void MoveBack()
    {
        if (!Center)
        {
            Moving move = MyCollision.ScanToMove(this, tag, LocalSize);
            if (move != null)
            if (!move.Stop)
            {
                if (Direction == MoveTo.down &&
                    RetZf <= move.RetZf) StepBack();
                if (Direction == MoveTo.left &&
                    RetXf <= move.RetXf) StepBack();
                if (Direction == MoveTo.up &&
                    RetZf >= move.RetZf) StepBack();
                if (Direction == MoveTo.right &&
                    RetXf >= move.RetXf) StepBack();
            }
        }
    }

    private bool DropCikl()
    {
        if (!droping)
            DropTest();
        if (droping)
            DropTime();

        return droping;
    }

    /// <summary>
    /// Missing floor makes the character stop, become immortal and fall under physics. It gets a
    /// 70-unit push along its heading (up is -z, so the force is -z), which carries it on off the
    /// edge.
    /// </summary>
    private void DropTest()
    {
        if (!MapFloor.FloorIs(RetX, RetZ))
        {
            droping = true;
            Stop = true;
            Immortality = true;
            gameObject.AddComponent<Rigidbody>();
            DropingTurn();
            if (Direction == MoveTo.up)
                gameObject.rigidbody.AddForce(new Vector3(0f, 0f, -70f));
            if (Direction == MoveTo.down)
                gameObject.rigidbody.AddForce(new Vector3(0f, 0f, 70f));
            if (Direction == MoveTo.right)
                gameObject.rigidbody.AddForce(new Vector3(-70f, 0f, 0f));
            if (Direction == MoveTo.left)
                gameObject.rigidbody.AddForce(new Vector3(70f, 0f, 0f));
        }
    }

    private void DropTime()
    {
        // Counts in fixed steps because Go runs from FixedUpdate. Once the total passes 0.5 s,
        // immortality is lifted so that RemoveCharacter can succeed.
        dropTime += Time.fixedDeltaTime;
        if (dropTime > 0.5f)
        {
            Immortality = false;
            RemoveCharacter();
        }
    }

    protected virtual void DropingTurn()
    {
    }

    public void BlasterContact()
    {
        RemoveCharacter();
    }

    public bool TargetBlaster
    {
        get{return targetBlaster;}
        set{targetBlaster = value;}
    }
}
