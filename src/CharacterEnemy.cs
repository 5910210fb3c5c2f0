/*
 * Enemy character that starts walking once play mode begins and reacts to arrows and teleports. On
 * every fixed step it knocks away the first non-immortal sheep within 0.45 units, which briefly
 * speeds up its own run animation.
 */
using UnityEngine;

public class CharacterEnemy : Character
{
    Moving colmove;

    void Start()
    {
        Speed = 1.8f;
        StartCharacter();
        UnitTag[] u = { 	UnitTag.ArrowPlayer,
                            UnitTag.ArrowTo1,
                            UnitTag.ArrowTo4,
                            UnitTag.ArrowRotate,
                            UnitTag.Teleport
                        };
        AddReactionUnit = u;
        // GlobalBase counts enemies spawned here and, in RemoveCharacterIn, enemies removed.
        ++GlobalBase.instance.EnemyCount;
    }

    void FixedUpdate()
    {
        if (activateMove)
        {
            Go();
            Contact();
        }
    }

    void Update()
    {
        if (!activateMove)
        if (ControllerScenes.GameModePlay)
            ActivateMove();
    }

    void Contact()
    {
        colmove = MyCollision.Scan(this, "Sheep", 0.45f);
        if (colmove != null)
        if (!colmove.Immortality)
        {
            // The run clip plays at speed 4 for 0.5 s of walking before Moving restores its
            // default speed.
            AnimTimeFast(0.5f, 4);

            CharacterSheep sheep = (CharacterSheep)colmove;
            sheep.EnamyAtack();

            Sound.Play(ControllerAudio.thisLink.clipEnemyAttack);
            Sound.Play(ControllerAudio.thisLink.clipsSheepCry);
        }
    }

    protected override void DropingTurn()
    {
        gameObject.rigidbody.AddRelativeTorque(new Vector3(100f, 0f));
        Sound.Play(ControllerAudio.thisLink.clipEnemyFall);
    }

    protected override void RemoveCharacterIn()
    {
        ++GlobalBase.instance.EnemyCountRemove;
    }
}
