/*
 * Static registry of live characters with distance scans. Characters add themselves when they
 * start and delete themselves when removed. The scans return the first match in list order, not
 * the nearest one.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyCollision : MonoBehaviour
{
    private static List<Character> listMove;
    private static Character[] retMove;
    private static Character[] addMove;

    void Awake()
    {
        // Awake recreates the list, so each scene starts with an empty registry, and Add needs
        // this Awake to have run first.
        listMove = new List<Character>();
        useGUILayout = false;
    }
    //Добавить в список
    public static void Add(Character m)
    {
        listMove.Add(m);
    }

    public static void Del(Character m)
    {
        listMove.Remove(m);
    }

    //Найти с учетом тегов
    public static Character Scan(Character m, string teg, float radius)
    {
        foreach (Character a in listMove)
        if (a.gameObject.tag == teg && m.gameObject != a.gameObject)
        if (Vector3.Distance(m.RetVector3, a.RetVector3) <= radius)
        {
            return a;
        }
        return null;
    }

    public static Character Scan(Vector3 pos, float radius)
    {
        foreach (Character a in listMove)
        if (Vector3.Distance(pos, a.RetVector3) <= radius)
        {
            return a;
        }
        return null;
    }

    public static Character ScanToMove(Moving m, string teg, float radius)
    {
        // Matches like the tagged Scan, but only characters with the same Direction; MoveBack uses
        // it to find one walking the same way.
        foreach (Character a in listMove)
        if (a.gameObject.tag == teg && m.gameObject != a.gameObject)
        if (m.Direction == a.Direction)
        if (Vector3.Distance(m.RetVector3, a.RetVector3) <= radius)
        {
            return a;
        }
        return null;
    }

    public static void Clear()
    {
        listMove.Clear();
    }

    
}
