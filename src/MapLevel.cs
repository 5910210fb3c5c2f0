/*
 * Builds a level from a TextAsset and tears it down again. Load reads records of a type and a
 * position and spawns the matching prefab in the style of the level's 50-level block, tracking
 * every object it spawns. It then lays a 10 by 10 floor around the holes and drops three coins on
 * cells that no unit occupies. Clear destroys everything tracked, raises EventClearLevel, and
 * resets the MapData, GlobalBase, MyCollision and PanelsInGameController state. The static entry
 * points forward to the instance set in Awake, so a MapLevel must exist before they are called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class MapLevel : MonoBehaviour {
    public TextAsset[] level;                   
    public GameObject[] prefFence;
    public GameObject[] prefFloor1;
    public GameObject[] prefFloor2;
    public GameObject[] prefHome;
    public GameObject[] prefHole;
    public GameObject[] prefDeco;

    public GameObject prefSheep;
    public GameObject prefWolf;
    public GameObject prefArrowR;
    public GameObject prefArrow;
    public GameObject prefArrow4;
    public GameObject prefTeleport;
    public GameObject prefCoin;

    int selectLevel;
    int style;
    public static int End_level {
        get { return _this.level.Length-1; }
    }

    List<GameObject> listLevelUnits = new List<GameObject>();
    List<Vector3> listUnitsHole = new List<Vector3>();

    /// <summary>
    /// Marks cells that must not receive a coin, indexed [x, z] from 0 to 10; only indices 1 to 10
    /// are read.
    /// </summary>
    bool[,] noPointForCoin = new bool[11, 11];
    Transform[] teleports = new Transform[2];
    int teleportsID=0;

    static MapLevel _this;
    public static event MyEventHandler EventClearLevel;

    void Awake() {
        _this=this;
        this.useGUILayout=false;
    }

    public static void LoadLevel(int number) {
        _this.Load(number);
    }
    public static void ClearLevel() {
        _this.Clear();
    }

    #region Load
    void Load(int nomberLevel) {
        style=GetLevelStyle(nomberLevel);
        StreamReader data = new StreamReader(new MemoryStream(level[nomberLevel].bytes));

        string line = string.Empty;
        bool end = true;

        // Each record is a ">" line followed by four lines: type, x, z and s1, which sets the
        // facing of characters and arrows. Any other line ends the loop, including the null that
        // ReadLine returns at the end of the stream.
        do {
            line = data.ReadLine();
            if(line==">") {
                int tip = int.Parse(data.ReadLine());
                float x = float.Parse(data.ReadLine());
                float z = float.Parse(data.ReadLine());
                int s1 = int.Parse(data.ReadLine());

                GameObject unit=null;
                // Types: 1 and 2 are fences on the two axes, 3 sheep, 4 wolf, 5 hole, 6 home, 7
                // decoration, 8 teleport, 9 prefArrow, 10 prefArrowR, 11 prefArrow4. Any other
                // type spawns nothing.
                if(tip==1) {unit = Load_Fence(x,z);}
                if(tip==2) {unit = Load_Fence2(x,z);}
                if(tip==3 || tip==4) {unit = Load_Characters(tip,s1);}
                if(tip==5) {unit = Load_Hole(x,z);}
                if(tip==6) {unit = (GameObject)Instantiate(prefHome[style]);}
                if(tip==7) {unit = (GameObject)Instantiate(prefDeco[style]);}
                if(tip==8) {unit = Load_Teleport();}
                if(tip==9) {unit = Load_Arrow(s1);}
                if(tip==10) {unit = (GameObject)Instantiate(prefArrowR);}
                if(tip==11) {unit = (GameObject)Instantiate(prefArrow4);}

                if(unit!=null) {
                    // The position comes only from here, at ground height; the helpers set
                    // rotation alone.
                    unit.transform.position=new Vector3(x, 0, z);
                    listLevelUnits.Add(unit);
                }

                // Types 3 to 12 block coins at their cell; fences (types 1 and 2) do not.
                if(tip>=3 && tip<=12) {
                    noPointForCoin[(int)x, (int)z]=true;
                }
            } else {
                end=false;
            }

        } while(end);
        // Floor and coins are built after all records are read, because both depend on the hole
        // list and the blocked cells gathered above.
        GenerateFloor();
        GeneratePositionsCoins();

    }

    private void GenerateFloor() {
        for(int x=1;x<11;x++) {
            for(int z=1;z<11;z++) {
                bool isFloor=true;
                foreach(Vector3 vU in listUnitsHole) {
                    if(vU.x==x && vU.z==z) {
                        isFloor=false;
                    }
                }
                if(isFloor) {
                    GameObject pref;
                    int i=x+z;
                    // Checkerboard: cell (1,1) sums to 2 and gets prefFloor1, while (1,2) sums to
                    // 3 and gets prefFloor2.
                    if(i%2==0)
                        pref=(GameObject)Instantiate(prefFloor1[style]);
                    else
                        pref=(GameObject)Instantiate(prefFloor2[style]);
                    pref.transform.position=new Vector3(x, 0, z);
                    listLevelUnits.Add(pref);
                }
            }
        }
    }

    private void GeneratePositionsCoins() {
        if(ControllerScenes.GameModePlay) {
            List<Vector3> posForCoins = new List<Vector3>();
            for(int x=1;x<11;x++) {
                for(int z=1;z<11;z++) {
                    if(!noPointForCoin[x, z]) {
                        posForCoins.Add(new Vector3(x, 0.3f, z));
                    }
                }
            }
            // Each chosen cell is removed from the list, so the three coins land on different free
            // cells, each at height 0.3.
            for(int i=0;i<3;i++) {
                GameObject coin=(GameObject)Instantiate(prefCoin);
                int nPoss=UnityEngine.Random.Range(0, posForCoins.Count);
                Vector3 v=posForCoins[nPoss];
                posForCoins.Remove(v);
                coin.transform.position=v;
                listLevelUnits.Add(coin);
            }
        }
    }
    #endregion

    #region loads
    GameObject Load_Fence(float x, float z) {
        // A horizontal fence on row 1 or 11 is not spawned; it is only recorded through
        // MapFence.Set with 0.
        if(z!=1 && z!=11) {
            GameObject pref=(GameObject)Instantiate(prefFence[style]);
            return pref;
        } else {
            MapFence.Set(0, x, z, true);
            return null;
        }
    }
    GameObject Load_Fence2(float x, float z) {
        // A vertical fence on column 1 or 11 is likewise only recorded, with 90. Inner vertical
        // fences use the same prefab turned by 90 degrees.
        if(x!=1 && x!=11) {
            GameObject pref=(GameObject)Instantiate(prefFence[style]);
            pref.transform.eulerAngles=new Vector3(270, 90, 0);
            return pref;
        } else {
            MapFence.Set(90, x, z, true);
            return null;
        }
    }
    GameObject Load_Characters(int tip, int s1) {
        GameObject pref;
        if(tip==3)
            pref=(GameObject)Instantiate(prefSheep);
        else
            pref=(GameObject)Instantiate(prefWolf);

        // s1 values 1 to 4 set yaw to 0, 90, -90 and 180; any other value keeps the prefab's
        // rotation.
        if(s1==1) { pref.transform.eulerAngles=new Vector3(0, 0, 0); }
        if(s1==2) { pref.transform.eulerAngles=new Vector3(0, 90, 0); }
        if(s1==3) { pref.transform.eulerAngles=new Vector3(0, -90, 0); }
        if(s1==4) { pref.transform.eulerAngles=new Vector3(0, 180, 0); }
        return pref;
    }
    GameObject Load_Hole(float x, float z) {
        listUnitsHole.Add(new Vector3(x, 0, z));
        GameObject pref=(GameObject)Instantiate(prefHole[style]);
        return pref;
    }
    GameObject Load_Teleport() {
        GameObject pref=(GameObject)Instantiate(prefTeleport);
        // Teleports pair up in load order. The second of each pair links both to each other and
        // resets the counter, so four teleports form the pairs 1–2 and 3–4.
        teleports[teleportsID]=pref.transform;
        teleportsID++;
        if(teleportsID==2) {
            Teleport tp1 = teleports[0].GetComponent<Teleport>();
            Teleport tp2 = teleports[1].GetComponent<Teleport>();
            tp1.SetTeleportTo=teleports[1];
            tp2.SetTeleportTo=teleports[0];

            teleportsID=0;
        }
        return pref;
    }
    GameObject Load_Arrow(int s1) {
        GameObject pref=(GameObject)Instantiate(prefArrow);
        // Arrows keep a pitch of -90, and s1 values 1 to 4 give yaw 180, -90, 90 and 0.
        if(s1==1) { pref.transform.eulerAngles=new Vector3(-90, 180, 0); }
        if(s1==2) { pref.transform.eulerAngles=new Vector3(-90, -90, 0); }
        if(s1==3) { pref.transform.eulerAngles=new Vector3(-90, 90, 0); }
        if(s1==4) { pref.transform.eulerAngles=new Vector3(-90, 0, 0); }
        return pref;
    }
    #endregion

    private void Clear() {
        foreach(GameObject g in listLevelUnits) {
            GameObject.Destroy(g);
        }
        if(EventClearLevel!=null) {
            EventClearLevel(null);
        }
        listLevelUnits.Clear();
        listUnitsHole.Clear();
        noPointForCoin=new bool[11, 11];
        MapData.Clear();
        GlobalBase.Clear();
        MyCollision.Clear();
        PanelsInGameController.Clear();
    }

    public static int GetLevelStyle(int level) {
        // Each style covers a block of 50 levels: level 120 gives style 2, and any level outside 0
        // to 249 falls back to style 0.
        if(level>=0&&level<=49) {
            return 0;
        } else if(level>=50 && level<=99) {
            return 1;
        } else if(level>=100 && level<=149) {
            return 2;
        } else if(level>=150 && level<=199) {
            return 3;
        } else if(level>=200 && level<=249) {
            return 4;
        }
        return 0;
    }
}
