// The host's part of the game: builds its three scenes in code from the real scripts, each field wired as the
// scene files would wire it. Art and sound are blank placeholders named after what they stand for.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// X positions of the lane markers r1 to r4, each about 0.4 from the next.
    /// </summary>
    public const float Lane1 = -0.5925f, Lane2 = -0.1926f, Lane3 = 0.205f, Lane4 = 0.6034f;
    static int slot; // the next free cell of the layout grid

    public static void Register()
    {
        Engine.Register("screen_splash", Splash);
        Engine.Register("screen_menu", Menu);
        Engine.Register("screen_gamescene", Game);
    }

    static void Splash()
    {
        // Each scene resets the grid so its first element takes the top left cell.
        slot = 0;
        var splash = new GameObject("splash");
        var wait = splash.AddComponent<wait>();
        wait.levelname = "screen_menu";
        // Wire fills TTSplash and gameSplash by reflection; gameSplash is then made inactive, so
        // it starts hidden.
        Wire(wait, null, "TTSplash", "gameSplash");
        wait.gameSplash.gameObject.SetActive(false);
        splash.AddComponent<PostData>();
    }

    static void Menu()
    {
        slot = 0;
        var menu = new GameObject("menu");
        var screens = menu.AddComponent<screen_settings>();
        menu.AddComponent<Settings>();
        Audio(menu, "music");
        // The click source sits on an object of its own, and buttonClick shares that source's
        // clip.
        screens.audioHandler = Audio(new GameObject("audioHandler"), "click");
        screens.buttonClick = screens.audioHandler.clip;
        screens.on_texture = new Texture2D { name = "on" };
        screens.off_texture = new Texture2D { name = "off" };
        // Every panel's elements share one grid count: the 16 here take cells 0 to 15, four rows
        // from y 0.7 down to 0.1, each element a child of its panel object.
        Panel(screens, "screen_menu", "menu_play", "menu_help", "menu_setting", "menu_credit");
        Panel(screens, "screen_setting", "music", "sfx", "setting_back", "setting_play", "setting_help");
        Panel(screens, "screen_help", "help_back", "help_text");
        Panel(screens, "screen_credits", "credit_back", "credit_play", "credit_help");
        Panel(screens, "QuitGamePopUp", "quit_Game", "rockOn_Game");
        // Only these two play buttons get a LoadLevelButton that opens the game scene.
        foreach (var play in new[] { screens.setting_play, screens.credit_play })
            play.gameObject.AddComponent<LoadLevelButton>().levelname = "screen_gamescene";
    }

    static void Game()
    {
        slot = 0;
        var camera = new GameObject("camera");
        camera.transform.localPosition = new Vector3(0, 1, -2.170897f);
        var follow = camera.AddComponent<CAMERA>();
        var settings = camera.AddComponent<Settings>();
        Audio(camera, "music");

        var car = new GameObject("car") { tag = "PLAYER" };
        car.transform.localScale = new Vector3(0.2f, 0.2f, 0.4f);
        var driver = car.AddComponent<player>();
        // A Rigidbody with a Collider makes the car a moving box that the engine tests against
        // every other collider each frame; the localScale above is that box's size.
        car.AddComponent<Rigidbody>();
        car.AddComponent<Collider>();
        Audio(car, "car");
        Clips(driver);
        follow.target = car.transform;
        driver.mainCamera = camera;
        driver.CamController = camera.transform;
        driver.my_script = settings;
        driver.jet = Child(car, "jet");
        driver.jet.gameObject.AddComponent<SM_UVScroller>();
        driver.jet.gameObject.AddComponent<Renderer>();
        driver.leftJet = Child(car, "leftJet");
        driver.rightJet = Child(car, "rightJet");
        // Both car models are children of the car; the second starts inactive.
        var models = new[] { Child(car, "carModel1").gameObject, Child(car, "carModel2").gameObject };
        models[1].SetActive(false);

        // HighScoreRecord starts, and hides its badge, before GameControl does.
        var record = Element("RecordTexture", false, null);
        record.gameObject.AddComponent<HighScoreRecord>().RecordTexture = record.gameObject;
        slot = 0; // the badge moves to the top row below

        var controller = new GameObject("controller");
        var control = controller.AddComponent<GameControl>();
        Audio(controller, "click");
        Clips(control);
        // Twenty fields fill cells 0 to 19, so back_tab shares cell 0 with the badge until the
        // closing loop moves the badge. Fields of type GUIText get a text element, the rest a
        // texture.
        Wire(control, null, "back_tab", "back_winner", "back_race", "back_quit", "cs_playagain", "cs_score", "cs_score1",
            "cs_highscore", "cs_highscoreText", "cs_tab", "cs_quit", "pause_bg", "areyousure", "rock_on", "restart",
            "reset_Game", "back_button", "score_text", "gui_left", "gui_right");
        control.RecordTexture = record.gameObject;
        control.player_car = car;
        control.playerCarModel = models;
        control.my_script = settings;
        driver.GameController1 = controller.transform;
        // The steering buttons come from the elements just wired to GameControl, so this must
        // follow Wire.
        driver.GUI_Left = control.gui_left;
        driver.GUI_Right = control.gui_right;

        var road = new GameObject("road");
        var roads = road.AddComponent<RoadController>();
        control.road = road;
        roads.gameControlGameobject = controller;
        // Index matters: ROAD1[6] is the speed-mark piece used below. road0's obstacle is solid
        // and so gives collisions, while the boxes of road1, road2 and road6 are triggers.
        roads.ROAD1 = new[]
        {
            Piece("road0", "OBSTACLE", false), Piece("road1", "COLLIDER", true), Piece("road2", "COLLIDER_S", true),
            Piece("road3"), Piece("road4"), Piece("road5"), Piece("road6", "SPEED_MARK", true),
        };
        // Iterating a Transform walks its children, so the SPEED_MARK box gets the speed_mark
        // script.
        foreach (Transform mark in roads.ROAD1[6].transform) mark.gameObject.AddComponent<speed_mark>();
        roads.r1 = Marker("r1", Lane1);
        roads.r2 = Marker("r2", Lane2);
        roads.r3 = Marker("r3", Lane3);
        roads.r4 = Marker("r4", Lane4);
        roads.ring1 = Marker("ring1", 0);
        roads.collider_1 = Marker("collider_1", 0);
        roads.GameEmptyObject = Marker("GameEmptyObject", 0);
        // The ring is a road prefab too, so its copies count as road pieces in
        // Commands.RoadPieces.
        roads.ring = Piece("ring");
        roads.ring.AddComponent<SM_rotateThis>();
        var spin = roads.ring.AddComponent<Animation>();
        var ringClips = new[] { new AnimationClip { name = "ring_a" }, new AnimationClip { name = "ring_b" } };
        // Both clips are registered on the Animation under their names, and the randomizer gets
        // the same array.
        foreach (var clip in ringClips) spin.AddClip(clip, clip.name);
        roads.ring.AddComponent<SM_animRandomizer>().animList = ringClips;
        roads.collider1 = Piece("collider1");

        var tutorial = new GameObject("tutorial").AddComponent<Tutorial>();
        Wire(tutorial, null, "frame1", "frame2");
        tutorial.gameControl = controller;
        tutorial.my_script = settings;

        var explosion = new GameObject("explosion");
        explosion.AddComponent<SM_destroyThisTimed>();
        explosion.AddComponent<SM_randomRotation>();
        explosion.AddComponent<SM_randomScale>();
        explosion.AddComponent<Renderer>();
        explosion.AddComponent<SM_TransRimShaderFader>();
        explosion.AddComponent<Animation>().clip = new AnimationClip { name = "explode" };
        explosion.AddComponent<SM_animSpeedRandomizer>();
        // From here it is out of the scene, and only copies made by Instantiate take part in
        // frames.
        Engine.Prefab(explosion);
        driver.explosionPrefab = explosion.transform;

        // The pause and back buttons in the top fifth, where a press doesn't steer; the steering buttons at the sides.
        foreach (var (name, x, y) in new[] { ("reset_Game", .1f, .9f), ("back_button", .3f, .9f), ("score_text", .5f, .9f),
            ("RecordTexture", .7f, .9f), ("frame1", .9f, .9f), ("gui_left", .1f, .1f), ("frame2", .5f, .1f), ("gui_right", .9f, .1f) })
            Engine.Find(name).transform.localPosition = new Vector3(x, y, 0);
    }

    // An element named after its field, in the next free cell of a grid of five columns, so that none overlap.
    static GUIElement Element(string name, bool text, GameObject parent)
    {
        var element = new GameObject(name);
        element.transform.parent = parent?.transform;
        // x is read before slot++ in the y term, so both use the same cell: slot 7 gives x 0.1 +
        // 0.2 * 2 = 0.5 and y 0.7 - 0.2 * 1 = 0.5. Cell 20 onward would fall below y 0.
        element.transform.localPosition = new Vector3(0.1f + 0.2f * (slot % 5), 0.7f - 0.2f * (slot++ / 5), 0);
        // A size of 0.15 within cells 0.2 apart keeps neighbours' hit areas apart, as HitTest
        // takes half the scale each way.
        element.transform.localScale = new Vector3(0.15f, 0.15f, 1);
        if (text) return element.AddComponent<GUIText>();
        var texture = element.AddComponent<GUITexture>();
        // A texture element gets a blank texture named after it, which Commands.Show prints.
        texture.texture = new Texture2D { name = name };
        return texture;
    }

    // Gives each named field of the script an element of its own, below parent.
    static void Wire(MonoBehaviour script, GameObject parent, params string[] fields)
    {
        foreach (var name in fields)
        {
            // GetField finds only public fields, and each name must be one, or the next line fails
            // on null.
            var field = script.GetType().GetField(name);
            var element = Element(name, field.FieldType == typeof(GUIText), parent);
            // GameObject fields get the element's object; other fields get the GUIText or
            // GUITexture component itself.
            field.SetValue(script, field.FieldType == typeof(GameObject) ? element.gameObject : element);
        }
    }

    static void Panel(screen_settings screens, string name, params string[] elements)
    {
        var panel = new GameObject(name);
        // The panel is set on the screen_settings field of the same name before its elements are
        // made its children.
        typeof(screen_settings).GetField(name).SetValue(screens, panel);
        Wire(screens, panel, elements);
    }

    static AudioSource Audio(GameObject owner, string clip)
    {
        var source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    // A placeholder clip, named after its field, for each AudioClip field of the script.
    static void Clips(MonoBehaviour script)
    {
        // GetFields lists public fields only, so private AudioClip fields stay null.
        foreach (var field in script.GetType().GetFields())
            if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name });
    }

    static Transform Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.transform;
    }

    static Transform Marker(string name, float x)
    {
        var marker = new GameObject(name);
        // Markers have no parent, so localPosition is also their scene position.
        marker.transform.localPosition = new Vector3(x, 0, 0);
        return marker.transform;
    }

    // A road prefab with DestroyObject; a hazard child, where named, has a box that meets the car's in one lane only.
    static GameObject Piece(string name, string hazard = null, bool trigger = false)
    {
        var piece = new GameObject(name);
        piece.AddComponent<DestroyObject>();
        if (hazard != null)
        {
            var box = Child(piece, hazard);
            // With the car's box 0.2 wide, the boxes overlap on x only when their centres are less
            // than 0.2 apart, while lanes are about 0.4 apart.
            box.localScale = new Vector3(0.2f, 0.2f, 0.5f);
            box.gameObject.AddComponent<Collider>().isTrigger = trigger;
        }
        // Prefab walks the whole tree, so it comes after the hazard child is added.
        Engine.Prefab(piece);
        return piece;
    }
}
