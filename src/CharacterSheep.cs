/*
 * Sheep character that starts walking on the tile grid through Character once play mode begins,
 * also reacting to the barn. Its body faces the camera and bobs. An enemy hit launches the sheep
 * with physics and removes it 1.5 s later. Every removal not flagged as a finish is counted, and
 * when finished plus removed sheep reach the total, the end panel is shown.
 */
using UnityEngine;

public class CharacterSheep : Character
{
    public Transform body;
    bool sit, noRoad, sm, enamyAtack;
    Transform cam;
    float animBodyStartY, animBodyY;
    bool animBodyTo;
    float enamyAtackTime;
    

    void Start()
    {
        Speed = 1.8f;
        StartMoving();
        StartCharacter();
        UnitTag[] u = { 	UnitTag.ArrowPlayer,
                            UnitTag.ArrowRotate,
                            UnitTag.ArrowTo1,
                            UnitTag.ArrowTo4,
                            UnitTag.Teleport,
                            UnitTag.Barn
                        };
        AddReactionUnit = u;
        ++GlobalBase.instance.SheepsCount;
        // The main camera is read once, and the body turns toward it every frame, whether attacked
        // or not.
        cam = Camera.mainCamera.transform;
        animBodyStartY = body.localPosition.y;
    }

    void Update()
    {
        if (!enamyAtack)
        {

            if (!activateMove)
                if (ControllerScenes.GameModePlay)
                ActivateMove();
            body.LookAt(cam);
            if (activateMove) Body();
        }
        else
        {
            body.LookAt(cam);
            enamyAtackTime += Time.deltaTime;
            if (enamyAtackTime > 1.5f) RemoveCharacter();
        }
    }

    void FixedUpdate()
    {
        if (activateMove && !enamyAtack)
            Go();
    }

    private void Body()
    {
        // The bob height rises from 0 to just past maxUpDown and falls back. At Speed 1.8 it
        // climbs 9 units per second, so it reaches 1.5 in about 0.17 s; a sitting or blocked sheep
        // bobs slowly, up to 0.5.
        float speedUpDown = 5f * Speed;
        float maxUpDown = 1.5f;
        if (sit || noRoad)
        {
            speedUpDown = 0.5f;
            maxUpDown = 0.5f;
        }

        if (!animBodyTo)
        {
            
            animBodyY += speedUpDown * Time.deltaTime;
            body.localPosition = new Vector3(body.localPosition.x,
                                            _transform.position.y + animBodyStartY + animBodyY,
                                            body.localPosition.z);
            if (animBodyY > maxUpDown) animBodyTo = !animBodyTo;
        }
        else
        {
            animBodyY -= speedUpDown * Time.deltaTime;
            body.localPosition = new Vector3(body.localPosition.x,
                                            _transform.position.y + animBodyStartY + animBodyY,
                                            body.localPosition.z);
            if (animBodyY <= 0f) animBodyTo = !animBodyTo;
        }
    }

    public bool Sit
    {
        set
        {
            // Sitting also sets Stop, which halts walking and stops the animation.
            sit = value;
            if (value) Stop = true;
            else Stop = false;
        }
    }

    protected override void DropingTurn()
    {
        gameObject.rigidbody.AddRelativeTorque(new Vector3(0f, 190f, 0f));
        Sound.Play(ControllerAudio.thisLink.clipsSheepCry);
    }

    /// <summary>
    /// Runs once per sheep. It drops the shadow, adds a rigidbody and throws the sheep up with 700
    /// units of force plus a random 0 to 200 on x and z; afterwards FixedUpdate no longer calls Go
    /// and Update counts down to removal.
    /// </summary>
    public void EnamyAtack()
    {
        if (!enamyAtack)
        {
            enamyAtack = true;
            shadow.Remove();
            gameObject.AddComponent<Rigidbody>();
            animation["run"].speed = 3;
            animation.Play("run");
            gameObject.rigidbody.AddForce(
                new Vector3(Random.Range(0f, 200f), 700f, Random.Range(0f, 200f)));
            gameObject.rigidbody.AddRelativeTorque(
                            new Vector3(Random.Range(0f, 200f), 290f, 0f));
            
        }
    }

    protected override void RemoveCharacterIn()
    {
        // sheepInFinish marks one removal as a finish rather than a loss, and it is consumed here.
        // For example, with 5 sheep, 3 finished and 1 lost, the next loss makes 3 + 2 = 5 and
        // shows the panel.
        if (!GlobalBase.instance.sheepInFinish)
        {
            ++GlobalBase.instance.SheepCountRemove;
            if ((GlobalBase.instance.SheepCountFinish
                 + GlobalBase.instance.SheepCountRemove) ==
                GlobalBase.instance.SheepsCount)
            {
                PanelsInGameController.linkGo.ShowPanelSheepsOver();
            }
        }
        else GlobalBase.instance.sheepInFinish = false;
    }

    /// <summary>
    /// Called on each standing tick in which the sheep cannot move on, so the animation stays
    /// stopped and the bob stays slow.
    /// </summary>
    public override void NotRoad()
    {
        noRoad = true;
        animation.Stop();
    }

    public override void YesRoad()
    {
        noRoad = false;
        if (!Stop)animation.Play("run");
    }

    public void Destruction()
    {
        RemoveCharacter();
    }

    public Transform TransformUnit
    {
        get { return _transform; }
    }
}
