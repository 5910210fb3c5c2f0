/*
 * Spawns a shadow from a prefab at the character's x and z, keeping the prefab's height and
 * scaling it uniformly by size. Parenting makes the shadow follow the character until Remove
 * destroys it.
 */
using UnityEngine;

public class CharacterShadow
{
    GameObject go;

    public CharacterShadow(Transform character, float size)
    {
        go = (GameObject)GameObject.Instantiate(
                                ControllerObjectLoad.thisLink.CharacterShadow,
                                new Vector3(character.position.x,
                                ControllerObjectLoad.thisLink.CharacterShadow.transform.position.y,
                                character.position.z),
                                new Quaternion());

        go.transform.localScale = new Vector3(size, size, size);

        go.transform.parent = character;
    }

    public void Remove()
    {
        GameObject.Destroy(go);
    }

    public bool Show
    {
        set{go.renderer.enabled = value;}
    }
}
