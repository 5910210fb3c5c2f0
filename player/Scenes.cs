// Makes each scene's objects with their fields set as the scene would set them, and the prefabs
// (panels, units, help) its scripts instantiate. No art: a renderer stands for each picture.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds each scene with a parameterless method registered under its name. Every builder calls
/// Common first, so the camera, input, audio, loaders and panels exist before the scene's own
/// objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Picks touch or mouse input and the iOS or PC variants of scripts and panels. It is read
    /// while a scene is built, so it must be set before the scene loads.
    /// </summary>
    public static bool IOS;

    // Objects whose picture the screen print names when it is shown.
    public static readonly HashSet<string> Marks = new HashSet<string>();

    /// <summary>
    /// Maps each name Host.LoadLevel can be given to its builder. Loading has no method of its own
    /// and gets only the common objects plus a Loading script.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("Logo", Logo);
        Host.RegisterScene("Menu", Menu);
        Host.RegisterScene("SelectLevels", SelectLevels);
        Host.RegisterScene("Levels", Levels);
        Host.RegisterScene("Final", Final);
        Host.RegisterScene("Nagscreen", Nagscreen);
        Host.RegisterScene("Loading", () => { Common(false); Obj("Loading", null, 0, 0, 0).AddComponent<Loading>(); });
    }

    #region Helpers

    /// <summary>
    /// With a parent, the position is local to that parent. Without one, local position is the
    /// world position.
    /// </summary>
    static GameObject Obj(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.parent = parent;
            // Zeroing the local rotation makes the child face the way its parent does, whatever
            // rotation it had before being reparented.
            go.transform.localEulerAngles = Vector3.zero;
        }
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // An object with a picture.
    static GameObject Shown(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = Obj(name, parent, x, y, z);
        go.AddComponent<Renderer>();
        return go;
    }

    /// <summary>
    /// Adds the name to Marks so ScreenPrint lists the object while it is visible. enabled decides
    /// whether the object starts shown.
    /// </summary>
    static GameObject Mark(string name, Transform parent, float x, float y, float z, bool enabled)
    {
        Marks.Add(name);
        GameObject go = Shown(name, parent, x, y, z);
        go.renderer.enabled = enabled;
        return go;
    }

    // The button script comes first on its object, as ControllerTouch reads the first one.
    static T Button<T>(string name, Transform parent, float x, float y, float z, int id) where T : PanelButton, new()
    {
        GameObject go = Obj(name, parent, x, y, z);
        T button = go.AddComponent<T>();
        button.ID = id;
        go.AddComponent<Renderer>();
        // The box gives the button a hit area of 0.06 by 0.03 for clicks and touches.
        go.AddComponent<BoxCollider>().size = new Vector3(0.06f, 0.03f, 0.01f);
        return button;
    }

    static PanelButton Button(string name, Transform parent, float x, float y, float z, int id)
    {
        return Button<PanelButton>(name, parent, x, y, z, id);
    }

    // A prefab: what is made under it is part of it.
    static GameObject Prefab(string name)
    {
        // Callers add components to the object Host.Prefab returns, not to the object passed in.
        return Host.Prefab(new GameObject(name));
    }

    /// <summary>
    /// Adds each clip under its own name, and the first clip becomes the default, so at least one
    /// clip must be given.
    /// </summary>
    static Animation Clips(GameObject go, params AnimationClip[] clips)
    {
        Animation a = go.AddComponent<Animation>();
        foreach (AnimationClip c in clips)
        {
            a.AddClip(c, c.name);
        }
        a.clip = clips[0];
        return a;
    }

    // A 3D number of `places` digits; place k stands k steps left of place 0, the last digit.
    static My3DGuiNumber Number(string name, Transform parent, float x, float y, float z, int places)
    {
        GameObject go = Shown(name, parent, x, y, z);
        My3DGuiNumber n = go.AddComponent<My3DGuiNumber>();
        // With places 3, place 0 sits at x 0, place 1 at -0.02 and place 2 at -0.04.
        n.complectNumbers = new Transform[places];
        for (int k = 0; k < places; k++)
        {
            n.complectNumbers[k] = Obj("place", go.transform, -0.02f * k, 0f, 0f).transform;
        }
        return n;
    }

    /// <summary>
    /// A row of digits laid out from a single anchor, numberPos, with 0.02 between digits.
    /// </summary>
    static My3DGuiLineNumbers Line(string name, Transform parent, float x, float y, float z)
    {
        GameObject go = Obj(name, parent, x, y, z);
        My3DGuiLineNumbers n = go.AddComponent<My3DGuiLineNumbers>();
        n.numberPos = Obj("place", go.transform, 0f, 0f, 0f).transform;
        n.space = 0.02f;
        return n;
    }

    #endregion

    #region Every scene

    // The camera over the board (level select and levels) or before the menus.
    static void Common(bool board)
    {
        // The board camera sits at (5.5, 47.63, 32.5), tilted down 60 degrees and turned 180
        // degrees about y, so world x grows toward the left of the screen. The menu camera stands
        // at z -10 facing forward.
        GameObject cam = Obj("Main Camera", null, board ? 5.5f : 0f, board ? 47.63f : 0f, board ? 32.5f : -10f);
        // Camera.main finds the camera by this tag, and Player.Tile and ScreenPrint both rely on
        // Camera.main.
        cam.tag = "MainCamera";
        cam.transform.eulerAngles = board ? new Vector3(60f, 180f, 0f) : Vector3.zero;
        cam.AddComponent<Camera>().fov = 11.5f;

        // Only one input controller is added: touch when IOS is set, mouse otherwise.
        GameObject input = Obj("Input", null, 0, 0, 0);
        if (IOS)
        {
            input.AddComponent<ControllerTouch>();
        }
        else
        {
            input.AddComponent<ControllerMouse>();
        }

        ControllerAudio audio = Obj("ControllerAudio", null, 0, 0, 0).AddComponent<ControllerAudio>();
        // Every public field of type AudioClip gets a clip named after the field, so sounds can be
        // reported by name. The two arrays are not of type AudioClip and are filled by hand below.
        foreach (System.Reflection.FieldInfo f in typeof(ControllerAudio).GetFields())
        {
            if (f.FieldType == typeof(AudioClip))
            {
                f.SetValue(audio, new AudioClip(f.Name, 1f));
            }
        }
        audio.clipsSheepFun = new[] { new AudioClip("clipsSheepFun1", 1f), new AudioClip("clipsSheepFun2", 1f) };
        audio.clipsSheepCry = new[] { new AudioClip("clipsSheepCry1", 1f), new AudioClip("clipsSheepCry2", 1f) };

        ControllerMusic music = Obj("ControllerMusic", null, 0, 0, 0).AddComponent<ControllerMusic>();
        music.MenuMusic = new AudioClip("MenuMusic", 120f);
        music.Music2 = new AudioClip("Music2", 150f);
        music.Music3 = new AudioClip("Music3", 150f);

        ControllerObjectLoad load = Obj("ControllerObjectLoad", null, 0, 0, 0).AddComponent<ControllerObjectLoad>();
        // The ten digit prefabs are named "0" to "9". ScreenPrint.Digits recognises their copies
        // by a one-digit name plus "(Clone)", eight characters in all.
        for (int i = 0; i < 10; i++)
        {
            load.Numbers[i] = Prefab(i.ToString());
            ((GameObject)load.Numbers[i]).AddComponent<Renderer>();
        }
        load.fontBlack = new Material("fontBlack");
        load.CharacterShadow = Prefab("shadow");
        load.CharacterShadow.transform.position = new Vector3(0f, 0.01f, 0f);
        load.CharacterShadow.AddComponent<Renderer>();
        GameObject arrow = Prefab("arrow");
        // The arrow prefab carries ArrowPlayer, which the board printout shows as "A" followed by
        // its direction.
        arrow.AddComponent<ArrowPlayer>();
        arrow.AddComponent<Renderer>();
        load.arrowLight = arrow;
        load.arrowClick = Effect("arrowClick");
        load.arrowClickDel = Effect("arrowClickDel");
        load.teleportIn = Effect("teleportIn");
        load.plasma1 = Effect("plasma");

        Obj("ControllerGamePause", null, 0, 0, 0).AddComponent<ControllerGamePause>();
        ControllerScenes scenes = Obj("ControllerScenes", null, 0, 0, 0).AddComponent<ControllerScenes>();
        // Level 2 passes the zero vector as sheepIn, which makes Help set endNoArrowIn on its
        // second hint.
        scenes.helpLevel1 = Help(new Vector3(8, 0, 2), "lay an arrow on the marked tile and drag it to point down",
            new Vector3(8, 0, 6), "the sheep follows the arrow to the barn");
        scenes.helpLevel2 = Help(new Vector3(3, 0, 8), "lay an arrow on the marked tile",
            Vector3.zero, "press and release on the arrow to take it away");

        // Parented to the camera at local z 1, so it stays in front of the view. ScreenPrint
        // reports it as opening or closing from whichever of these two clips is playing.
        GameObject curtain = Obj("PanelCloseBack", cam.transform, 0f, 0f, 1f);
        curtain.AddComponent<PanelCloseBack>().startIsOpen = true;
        Clips(curtain, new AnimationClip("open", 0.5f, WrapMode.Once), new AnimationClip("close", 0.5f, WrapMode.Once));
        Shown("curtain", curtain.transform, 0f, 0f, 0f);

        // Also hangs from the camera, further out at local z 4.
        GameObject black = Shown("PanelBlackBack", cam.transform, 0f, 0f, 4f);
        black.AddComponent<PanelBlackBack>();

        // The panels are rebuilt for every scene, so each scene can open any of them.
        Panels();

        if (IOS)
        {
            Obj("GameInitializing", null, 0, 0, 0).AddComponent<GameInitializing_iOS>();
        }
        else
        {
            Obj("GameInitializing", null, 0, 0, 0).AddComponent<GameInitializing_PC>();
        }
        Obj("Localization", null, 0, 0, 0).AddComponent<Localization>()._playerName = "Player";
        Obj("MyCollision", null, 0, 0, 0).AddComponent<MyCollision>();
    }

    /// <summary>
    /// A particle effect prefab with its timeDestroy set to 0.5.
    /// </summary>
    static GameObject Effect(string name)
    {
        GameObject go = Prefab(name);
        go.AddComponent<ParticleDestroy>().timeDestroy = 0.5f;
        go.AddComponent<Renderer>();
        return go;
    }

    // The help of a level: two hints, each with its marked tile and its text.
    static GameObject Help(Vector3 tile, string first, Vector3 sheepIn, string second)
    {
        // Each of the two hints gets its own text object, named "hint: " plus the text, which
        // ScreenPrint cuts back to the text alone. Each also gets its own mark on the same tile,
        // and an element both shows and hides its own panel.
        GameObject go = Prefab("Help");
        HelpController help = go.AddComponent<HelpController>();
        help.helpElements = new HelpElement[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject text = Obj("hint: " + (i == 0 ? first : second), go.transform, 0f, 0f, 0f);
            HelpPanel panel = text.AddComponent<HelpPanel>();
            Shown("text", text.transform, 0f, 0f, 0f);
            HelpElement element = Obj("mark", go.transform, tile.x, 0f, tile.z).AddComponent<HelpElement>();
            element.arrow = Shown("pointer", element.transform, 0f, 1f, 0f).transform;
            element.showHelpPanel = element.hideHelpPanel = panel;
            help.helpElements[i] = element;
        }
        // Only the first element gets endArrowOn. The second gets endSheepIn, and its endNoArrowIn
        // is true exactly when sheepIn is the zero vector.
        help.helpElements[0].endArrowOn = MoveTo.down;
        help.helpElements[1].endSheepIn = sheepIn;
        help.helpElements[1].endNoArrowIn = sheepIn == Vector3.zero;
        return go;
    }

    #endregion

    #region Panels

    /// <summary>
    /// Lays buttons out six to a row, with IDs in order. Button i goes to x -0.25 + 0.1 × (i % 6)
    /// and y -0.2 + 0.05 × (i / 6), so i 7 lands at x -0.15, y -0.15. The panel itself sits at
    /// world z 3.
    /// </summary>
    static Transform Panel<T>(string name, params string[] buttons) where T : Panel, new()
    {
        GameObject go = Prefab(name);
        go.transform.position = new Vector3(0f, 0f, 3f);
        T panel = go.AddComponent<T>();
        panel.listButtoms = buttons.Select((b, i) => Button(b, go.transform, -0.25f + 0.1f * (i % 6), -0.2f + 0.05f * (i / 6), 0f, i)).ToArray();
        // Starts with an empty array, so panels with no elements still have one; some callers
        // replace it.
        panel.panelElement = new Transform[0];
        return go.transform;
    }

    /// <summary>
    /// Names run from 1, e.g. "tick1" to "tick5". Marked entries start hidden at x -0.2, others sit
    /// at x 0.05, and both step down by 0.05 from y 0.15.
    /// </summary>
    static Transform[] Elements(Transform panel, string name, int count, bool marked)
    {
        Transform[] list = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            string n = name + (i + 1);
            float y = 0.15f - 0.05f * i;
            list[i] = (marked ? Mark(n, panel, -0.2f, y, 0f, false) : Obj(n, panel, 0.05f, y, 0f)).transform;
        }
        return list;
    }

    static void Panels()
    {
        PanelsController c = Obj("PanelsController", null, 0, 0, 0).AddComponent<PanelsController>();

        c.panelExitGame = Panel<PanelExitGame>("PanelExitGame", "yes", "no").gameObject;

        Transform options = Panel<PanelOptions>("PanelOptions", "resolutionBack", "resolutionNext", "back", "ok", "fullScreen", "window");
        PanelOptions o = options.GetComponent<PanelOptions>();
        o.resolutionText = Obj("resolution", options, 0f, 0.15f, 0f).AddComponent<TextMesh>();
        // Inserting at index 2 and then 3 gives the order resolutionBack, resolutionNext, music,
        // sound, back, ok, fullScreen, window.
        List<PanelButton> list = o.listButtoms.ToList();
        for (int i = 2; i < 4; i++)
        {
            // The knob moves along a track turned to face back, so that its local x runs from right
            // to left on the screen, as PanelButtonScroll expects.
            GameObject track = Obj(i == 2 ? "musicTrack" : "soundTrack", options, -0.1f, 0.2f - 0.05f * i, 0f);
            track.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            // The knob for i 2 sits at y 0.1 and the one for i 3 at y 0.05. Each is a child of its
            // own turned track.
            PanelButtonScroll knob = Button<PanelButtonScroll>(i == 2 ? "music" : "sound", track.transform, 0f, 0f, 0f, i);
            knob.SizeScroll = 0.2f;
            list.Insert(i, knob);
        }
        o.listButtoms = list.ToArray();
        c.panelOptions = options.gameObject;

        Transform profile = Panel<PanelProfile>("PanelProfile", "slot1", "slot2", "slot3", "slot4", "slot5",
            "delete1", "delete2", "delete3", "delete4", "delete5", "exit");
        // Slots and deletes share IDs 1 to 5 by row. Indexes 0 to 4 are slot1 to slot5 at x -0.2,
        // and 5 to 9 are delete1 to delete5 at x 0.2 on the same rows. exit keeps ID 10 and the
        // place Panel gave it.
        for (int i = 0; i < 10; i++)
        {
            PanelButton b = profile.GetComponent<PanelProfile>().listButtoms[i];
            b.ID = i % 5 + 1;
            b.transform.localPosition = new Vector3(i < 5 ? -0.2f : 0.2f, 0.15f - 0.05f * (i % 5), 0f);
        }
        PanelProfile p = profile.GetComponent<PanelProfile>();
        // Tick k + 1 is at index k and name k + 1 is at index k + 5.
        p.panelElement = Elements(profile, "tick", 5, true).Concat(Elements(profile, "name", 5, false)).ToArray();
        p.guiStyle = new GUIStyle();
        p.alphaNamePanel2 = new Material("slotTaken");
        c.panelProfile = profile.gameObject;

        c.panelProfileDel = Panel<PanelProfileDel>("PanelProfileDel", "yes", "no").gameObject;

        Transform records = Panel<PanelRecordsPC>("PanelRecordsPC", "back");
        PanelRecordsPC r = records.GetComponent<PanelRecordsPC>();
        // Same layout as the profile panel: score k + 1 at index k and name k + 1 at index k + 5.
        r.panelElement = Elements(records, "score", 5, false).Concat(Elements(records, "name", 5, false)).ToArray();
        r.guiStyle = new GUIStyle();
        c.panelRecordsPC = records.gameObject;

        c.panelTorranex = Panel<PanelTorranex>("PanelTorranex", "back", "studio", "youtube", "twitter", "banner").gameObject;

        Transform done = Panel<PanelLevelCompleted_PC>("PanelLevelCompleted", "selectLevel", "restart", "nextLevel");
        PanelLevelCompleted_PC d = done.GetComponent<PanelLevelCompleted_PC>();
        d.lineNomber = Number("level", done, 0f, 0.2f, 0f, 3);
        d.lineSccoreLine = Line("score", done, 0f, 0.1f, 0f);
        d.lineHighSccore = Line("total", done, 0f, 0.05f, 0f);
        d.lineRank = Line("rank", done, 0f, 0f, 0f);
        d.statRank = Obj("rankPlace", done, 0f, 0f, 0f).transform;
        // Ordered 3, 2, 1 stars here, while SelectLevels lists them 1, 2, 3. All three sit on the
        // same spot and start hidden.
        d.LevelRating = new[] { Mark("3 stars", done, 0.2f, 0.1f, 0f, false).transform,
            Mark("2 stars", done, 0.2f, 0.1f, 0f, false).transform, Mark("1 star", done, 0.2f, 0.1f, 0f, false).transform };
        // One hidden mark per score kind, named "sheep score", "coins score", "wolves score" and
        // "time score".
        d.icoUnits = new[] { "sheep", "coins", "wolves", "time" }.Select(n => Mark(n + " score", done, -0.2f, 0.1f, 0f, false).transform).ToArray();
        c.panelLevelCompleted = done.gameObject;

        // Same name and buttons on both platforms; only the script type differs.
        c.panelLevelMenu = (IOS ? Panel<PanelLevelMenu_iOS>("PanelLevelMenu", "selectLevel", "settings", "backToLevel")
            : Panel<PanelLevelMenu_PC>("PanelLevelMenu", "selectLevel", "settings", "backToLevel")).gameObject;
        c.panelSheepsOver = Panel<PanelSheepsOver>("PanelSheepsOver", "restart", "selectLevel").gameObject;
        c.panelTimeOver = Panel<PanelTimeOver>("PanelTimeOver", "restart", "selectLevel").gameObject;
    }

    #endregion

    #region Scenes

    static void Logo()
    {
        Common(false);
        GameObject picture = Shown("logo", null, 0f, 0f, 0f);
        if (IOS)
        {
            // The iOS logo scene gets a list holding one texture, named "logo1".
            picture.AddComponent<SceneLogoMobile>().listLogo = new Texture[] { new Texture2D { name = "logo1" } };
        }
        else
        {
            picture.AddComponent<SceneLogo>();
        }
    }

    static void Menu()
    {
        Common(false);
        GameObject root = Obj("Menu", null, 0f, 0f, 0f);
        if (IOS)
        {
            Menu_iOS menu = root.AddComponent<Menu_iOS>();
            // The iOS menu has only play and options, plus the hidden mute toggles.
            menu.listButtoms = new[] { Button("play", root.transform, 0f, 0.2f, 0f, 0), Button("options", root.transform, 0f, 0f, 0f, 1) };
            MuteButtons(root.transform, 0f);
        }
        else
        {
            MenuPC_Banner menu = root.AddComponent<MenuPC_Banner>();
            string[] names = { "selectLevel", "options", "exit", "profile", "records", "banner" };
            // Buttons step down by 0.2 from y 0.5, so selectLevel is at 0.5 and banner at -0.5,
            // with IDs 0 to 5.
            menu.listButtoms = names.Select((n, i) => Button(n, root.transform, 0f, 0.5f - 0.2f * i, 0f, i)).ToArray();
            Elastic(menu.listButtoms[5].gameObject, new Vector3(1.2f, 8f, 9f));
            menu.profileText = Obj("profile name", root.transform, 0f, 0.7f, 0f).AddComponent<TextMesh>();
        }
        Shown("clouds", null, 0f, 0.8f, 1f).AddComponent<MenuCoulds>();
        Shown("title", null, 0f, 0.6f, 0f).AddComponent<MenuTitle>();
        // Each eye and its target sit at the same spot, one on each side, 0.05 from the centre,
        // and distanceMoveEye is set to 0.02.
        MenuSheepEyes eyes = Obj("sheep", null, -0.8f, -0.5f, 0f).AddComponent<MenuSheepEyes>();
        eyes.eyeTarget = new[] { Obj("eyeTarget1", eyes.transform, -0.05f, 0f, 0f).transform, Obj("eyeTarget2", eyes.transform, 0.05f, 0f, 0f).transform };
        eyes.eyeSprite = new[] { Shown("eye1", eyes.transform, -0.05f, 0f, 0f).transform, Shown("eye2", eyes.transform, 0.05f, 0f, 0f).transform };
        eyes.distanceMoveEye = 0.02f;
    }

    static void Elastic(GameObject go, Vector3 aspectPosition)
    {
        go.AddComponent<ElasticOnResolutioon>().buttonAspectPosition = aspectPosition;
    }

    // The iOS sound and music toggles, hidden until shown.
    static void MuteButtons(Transform parent, float z)
    {
        // Both toggles start blocked with the Hide effect. Their MeshFilter lets the on and off
        // meshes be swapped, and ScreenPrint.Buttons reports the current mesh name in brackets.
        ButOptions_iOS options = Obj("ButOptions", parent, 0f, 0f, z).AddComponent<ButOptions_iOS>();
        options.butSound = Button("soundToggle", options.transform, 0.2f, -0.2f, 0f, 0);
        options.butMusic = Button("musicToggle", options.transform, 0.3f, -0.2f, 0f, 1);
        foreach (PanelButton b in new[] { options.butSound, options.butMusic })
        {
            b.blocked = true;
            b.blockedEffect = PanelButton.EffectBlocked.Hide;
            b.gameObject.AddComponent<MeshFilter>();
        }
        options.mSoundOn = new Mesh { name = "sound on" };
        options.mSoundOff = new Mesh { name = "sound off" };
        options.mMusicOn = new Mesh { name = "music on" };
        options.mMusicOff = new Mesh { name = "music off" };
    }

    /// <summary>
    /// The buttons hang from the board camera at local z 3, in one row stepping 0.1 to the right
    /// from x -0.25.
    /// </summary>
    static void SelectLevels()
    {
        Common(true);
        Transform cam = Camera.main.transform;
        SceneSelectLevel select = Obj("SceneSelectLevel", null, 0, 0, 0).AddComponent<SceneSelectLevel>();
        string[] names = { "play", "back", "next", "next10", "previous", "previous10" };
        select.listButtoms = names.Select((n, i) => Button(n, cam, -0.25f + 0.1f * i, -0.25f, 3f, i)).ToArray();
        select.cifNomberLevel = Line("level", cam, 0f, 0.25f, 3f);
        select.fonLock = Mark("lock background", cam, 0f, 0f, 3f, false);
        select.goLock = Mark("lock", cam, 0f, 0f, 2.9f, false);
        select.LevelRating = new[] { Mark("1 star", cam, 0.2f, 0.25f, 3f, false).transform,
            Mark("2 stars", cam, 0.2f, 0.25f, 3f, false).transform, Mark("3 stars", cam, 0.2f, 0.25f, 3f, false).transform };
        Map();
        Backdrop();
    }

    static void Levels()
    {
        Common(true);
        Transform cam = Camera.main.transform;
        SceneLevels levels = Obj("SceneLevels", null, 0, 0, 0).AddComponent<SceneLevels>();
        // The countdown starts from the limits SceneLevels defines.
        levels.timeMinutesToEnd = SceneLevels.HOW_MINUTES;
        levels.timeSecondsToEnd = SceneLevels.HOW_SECONDS;
        Map();

        GameObject arrows = Obj("ControllerArrows", null, 0, 0, 0);
        // One place for the arrows left. The three-place time is printed by ScreenPrint as m:ss.
        arrows.AddComponent<ControllerArrows>().my3DGuiNumberArrow = Number("arrows left", cam, 0.3f, 0.25f, 3f, 1);
        My3DGuiNumber time = Number("time left", cam, 0f, 0.25f, 3f, 3);
        time.gameObject.AddComponent<ControllerTime>();

        PanelsInGameController inGame = Obj("PanelsInGameController", null, 0, 0, 0).AddComponent<PanelsInGameController>();
        inGame.ButtonPauseInGame = Button("pause", cam, 0f, 0f, 0f, 0);
        inGame.ButtonResetInGame = Button("reset", cam, 0f, 0f, 0f, 1);
        Elastic(inGame.ButtonPauseInGame.gameObject, new Vector3(20f, 1.1f, 3f));
        Elastic(inGame.ButtonResetInGame.gameObject, new Vector3(8f, 1.1f, 3f));
        if (IOS)
        {
            MuteButtons(cam, 3f);
        }

        ShowNomberLevel show = Obj("ShowNomberLevel", null, 0, 0, 0).AddComponent<ShowNomberLevel>();
        show.nomberLevel = Number("level number", cam, 0f, 0f, 3f, 3);
        Backdrop();
        GameObject light = Obj("light", null, 5f, 10f, 5f);
        light.AddComponent<Light>();
        light.AddComponent<LightDecoration>().replaceColor = new Color(1f, 0.8f, 0.6f);
        GameObject floor = Obj("floor", null, 0f, 0f, 0f);
        // The tag names the floor for scripts that look it up. The box is 20 by 20 around the
        // board centre (5.5, 5.5), and its top face lies at y 0.
        floor.tag = "ColFloor";
        BoxCollider box = floor.AddComponent<BoxCollider>();
        box.center = new Vector3(5.5f, -0.05f, 5.5f);
        box.size = new Vector3(20f, 0.1f, 20f);
    }

    static void Backdrop()
    {
        Background back = Obj("Background", null, 0, 0, 0).AddComponent<Background>();
        back.objBack = new Transform[5];
        for (int i = 0; i < 5; i++)
        {
            // All five backdrops share the same position under the board. Each has a marked child
            // that starts visible.
            back.objBack[i] = Obj("backdrop" + (i + 1), null, 5.5f, -1f, 5.5f).transform;
            Mark("backdrop " + (i + 1), back.objBack[i], 0f, 0f, 0f, true);
        }
    }

    // The level files in the data folder, and the units they are made of.
    static void Map()
    {
        MapLevel map = Obj("MapLevel", null, 0, 0, 0).AddComponent<MapLevel>();
        string folder = Path.Combine(Application.dataPath, "Levels");
        // Files are ordered by the number after "level", so level10 comes after level9 rather than
        // after level1. A name whose rest is not a number makes int.Parse throw.
        map.level = Directory.GetFiles(folder, "level*.txt")
            .OrderBy(f => int.Parse(Path.GetFileNameWithoutExtension(f).Substring(5)))
            .Select(f => new TextAsset(Path.GetFileName(f), File.ReadAllBytes(f))).ToArray();

        GameObject fence = Unit<MapFence>("fence");
        fence.transform.eulerAngles = new Vector3(270f, 0f, 0f);
        map.prefFence = new[] { fence };
        map.prefFloor1 = new[] { Unit<MapFloor>("floor") };
        map.prefFloor2 = new[] { Unit<MapFloor>("floor") };
        // A hole carries no script; Unit adds nothing for Transform, which every object already
        // has.
        map.prefHole = new[] { Unit<Transform>("hole") };
        map.prefDeco = new[] { Unit<Decoration>("decoration") };

        GameObject barn = Unit<Barn>("barn");
        // The default clip is the looping one, because Clips makes the first clip the default.
        barn.GetComponent<Barn>().animationBarn = Clips(barn, new AnimationClip("loop", 2f, WrapMode.Loop),
            new AnimationClip("enter", 1f, WrapMode.Once));
        GameObject pointer = Prefab("pointToHome");
        pointer.AddComponent<PointToHome>().arrow = Shown("pointer", pointer.transform, 0f, 0f, 0f).transform;
        barn.GetComponent<Barn>().prefArrowToHome = pointer;
        map.prefHome = new[] { barn };

        // Tagged Sheep and Wolf so scripts can tell the two kinds apart by tag.
        map.prefSheep = Character<CharacterSheep>("sheep", "Sheep");
        map.prefWolf = Character<CharacterEnemy>("wolf", "Wolf");
        map.prefArrowR = Unit<ArrowRotate>("rotating arrow");
        map.prefArrow = Unit<ArrowTo1>("fixed arrow");
        map.prefArrow4 = Unit<ArrowTo4>("reversing arrow");
        map.prefTeleport = Unit<Teleport>("teleport");
        map.prefCoin = Unit<Coin>("coin");
    }

    static GameObject Unit<T>(string name) where T : Component, new()
    {
        GameObject go = Prefab(name);
        // Every object already has a Transform, so asking for one only adds the renderer.
        if (typeof(T) != typeof(Transform))
        {
            go.AddComponent<T>();
        }
        go.AddComponent<Renderer>();
        return go;
    }

    static GameObject Character<T>(string name, string tag) where T : Character, new()
    {
        GameObject go = Prefab(name);
        go.tag = tag;
        T character = go.AddComponent<T>();
        Clips(go, new AnimationClip("run", 0.5f, WrapMode.Loop));
        Transform body = Shown("body", go.transform, 0f, 0.3f, 0f).transform;
        // Only a sheep gets its body field set; a wolf's body is made but not assigned.
        if (character is CharacterSheep sheep)
        {
            sheep.body = body;
        }
        return go;
    }

    static void Final()
    {
        Common(false);
        GameObject go = Obj("SceneFinal", null, 0, 0, 0);
        SceneFinal final = go.AddComponent<SceneFinal>();
        Clips(go, new AnimationClip("final", 3f, WrapMode.Default));
        final.clipNight = new AudioClip("night", 5f);
        final.clipUfo = new AudioClip("ufo", 5f);
        // Only "night" starts visible; the darkness, ufo, beam and taken sheep start hidden.
        final.black1 = Mark("night", go.transform, 0f, 0f, 0f, true).transform;
        final.black2 = Mark("darkness", go.transform, 0f, 0f, 0f, false).transform;
        final.pixel1 = Mark("ufo", go.transform, 0f, 0.5f, 0f, false).transform;
        final.pixel2 = Mark("beam", go.transform, 0f, 0.2f, 0f, false).transform;
        final.pixel3 = Mark("sheep taken", go.transform, 0f, 0f, 0f, false).transform;
    }

    static void Nagscreen()
    {
        Common(false);
        // global:: is needed because the Nagscreen method of this class hides the type of the same
        // name.
        global::Nagscreen nag = Mark("nagscreen", null, 0f, 0f, 0f, true).AddComponent<global::Nagscreen>();
        nag.back = Button("back", nag.transform, -0.2f, -0.5f, 0f, 0);
        nag.buy = Button("buy", nag.transform, 0.2f, -0.5f, 0f, 1);
    }

    #endregion
}
