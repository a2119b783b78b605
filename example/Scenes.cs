// The scenes of the game, set up in code as the engine's scene files and inspector would: the
// objects that the scripts look up or are handed, with their fields set. Art is blank placeholders.
using System.Linq;
using UnityEngine;

/// <summary>
/// Engine.Load calls one of these builders after it destroys the old scene, and it sends Awake only
/// after the builder returns, so every field set here is in place before Awake runs.
/// </summary>
public static class Scenes
{
    /// <summary>The race truck's wheels; Customizer saves under these names and WheelSettings reads them.</summary>
    public static readonly string[] WheelNames = { "FrontLeftWheel", "FrontRightWheel", "BackLeftWheel", "BackRightWheel" };

    public static void Register()
    {
        // Build index 6 is not registered, so loading it logs an error. The names must match those
        // the scripts pass to LoadLevel, such as Slideshow's "menuScene".
        Engine.Register(0, "menuScene", Menu);
        Engine.Register(1, "LevelSelect", LevelSelect);
        Engine.Register(2, "Customization", Customization);
        Engine.Register(3, "Credits", Credits);
        Engine.Register(4, "MainMenu", () => new GameObject("MainMenu").AddComponent<MainMenu>());
        Engine.Register(5, "Panels", Panels);
        Engine.Register(7, "Level1", Level1);
    }

    /// <summary>
    /// The name is all the show and inspect commands print for a texture.
    /// </summary>
    static Texture2D Texture(string name) { return new Texture2D(1, 1) { name = name }; }

    static GUISkin Skin() { return new GUISkin { name = "CustomSkin" }; }

    /// <summary>A menu screen's object with Moga_Input and GUIScale, and the pad's manager object.</summary>
    static GameObject MenuObject(string name)
    {
        GameObject screen = new GameObject(name);
        screen.AddComponent<Moga_Input>();
        screen.AddComponent<GUIScale>();
        // Each menu scene builds its own pad manager, because loading a scene destroys every
        // object of the scene before it.
        new GameObject("MogaControllerManager").AddComponent<Moga_ControllerManager>();
        return screen;
    }

    static WheelCollider Wheel(string name, GameObject truck)
    {
        // The wheel is placed at the truck's position and put under the truck. With no truck, it
        // stands alone at the origin.
        return Place(name, truck == null ? Vector3.zero : truck.transform.position, truck).AddComponent<WheelCollider>();
    }

    static void Menu()
    {
        menuScript menu = MenuObject("Menu").AddComponent<menuScript>();
        menu.customSkin = Skin();
        menu.titleLogo = Texture("TitleLogo");
        menu.pocketControlScheme = Texture("PocketControlScheme");
        menu.proControlScheme = Texture("ProControlScheme");
    }

    static void LevelSelect()
    {
        levelSelctScript select = MenuObject("LevelSelect").AddComponent<levelSelctScript>();
        select.customSkin = Skin();
        // Every public Texture2D field gets a placeholder named after the field, so a new texture
        // field needs no line here.
        foreach (var field in typeof(levelSelctScript).GetFields().Where(f => f.FieldType == typeof(Texture2D))) field.SetValue(select, Texture(field.Name));
    }

    static void Customization()
    {
        Customizer customizer = MenuObject("Customizer").AddComponent<Customizer>();
        customizer.customSkin = Skin();
        // These are standalone wheel objects, not parts of a truck, and they carry the race
        // truck's wheel names.
        customizer.frontWheel1 = Wheel(WheelNames[0], null);
        customizer.frontWheel2 = Wheel(WheelNames[1], null);
        customizer.backWheel1 = Wheel(WheelNames[2], null);
        customizer.backWheel2 = Wheel(WheelNames[3], null);
    }

    static void Panels()
    {
        GameObject parent = new GameObject("Panels");
        parent.AddComponent<GUIScale>();
        SuspensionGUI front = Place("FrontSuspension", Vector3.zero, parent).AddComponent<SuspensionGUI>();
        front.position = Placement.Left;
        // The front panel works on the front-left wheel and the back panel on the back-left wheel.
        // All three panels sit under the Panels object, which carries GUIScale.
        front.wheel = Wheel(WheelNames[0], null);
        SuspensionGUI back = Place("BackSuspension", Vector3.zero, parent).AddComponent<SuspensionGUI>();
        back.position = Placement.Right;
        back.wheel = Wheel(WheelNames[2], null);
        front.width = back.width = 250;
        front.height = back.height = 200;
        SensitivityGUI sensitivity = Place("Sensitivity", Vector3.zero, parent).AddComponent<SensitivityGUI>();
        sensitivity.width = 250;
        sensitivity.height = 100;
    }

    static void Credits()
    {
        Slideshow slideshow = new GameObject("Credits").AddComponent<Slideshow>();
        slideshow.images = new Texture[] { Texture("Credits1"), Texture("Credits2"), Texture("Credits3") };
        // Slideshow gets the name of the scene registered at index 0.
        slideshow.loadScene = "menuScene";
    }

    static void Level1()
    {
        GameObject managerObject = new GameObject("RaceManager");
        managerObject.AddComponent<GUIScale>();
        managerObject.AddComponent<Moga_Input>();
        managerObject.AddComponent<In_Game_Instruction_Script>();
        managerObject.AddComponent<escape>();
        RaceManager manager = managerObject.AddComponent<RaceManager>();
        new GameObject("MogaControllerManager").AddComponent<Moga_ControllerManager>();
        // Camera.main returns the first active camera in the scene, which is this one.
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 10, -20);

        GameObject player = Truck("PlayerTruck", new Vector3(0, 0, 0));
        Player_TRUCK_Script_01 driver = player.AddComponent<Player_TRUCK_Script_01>();
        // The wheels follow WheelNames order, so indices 0 to 3 are front left, front right, back
        // left and back right, as assigned below.
        WheelCollider[] wheels = WheelNames.Select(n => Wheel(n, player)).ToArray();
        foreach (WheelCollider w in wheels)
        {
            w.gameObject.AddComponent<WheelSettings>();
            w.suspensionDistance = 2;
            w.suspensionSpring = new JointSpring { spring = 150000, damper = 10000 };
        }
        driver.frontLeftWheel = wheels[0];
        driver.frontRightWheel = wheels[1];
        driver.backLeftWheel = wheels[2];
        driver.backRightWheel = wheels[3];
        manager.playerTruck = player.transform;
        // The two AI trucks start 10 units to each side of the player and 10 units behind.
        manager.aiTrucks = new[] { AiTruck("AITruck1", new Vector3(-10, 0, -10)), AiTruck("AITruck2", new Vector3(10, 0, -10)) };

        // The course: waypoints in a loop, and the checkpoints in course order.
        Vector3[] points = { new Vector3(0, 0, 40), new Vector3(40, 0, 80), new Vector3(0, 0, 120), new Vector3(-40, 0, 80) };
        manager.waypoints = new GameObject("Waypoints");
        Waypoint[] waypoints = points.Select((p, i) => Place("Waypoint" + i, p, manager.waypoints).AddComponent<Waypoint>()).ToArray();
        // The modulo links Waypoint3 back to Waypoint0. This closes the loop, so AIcar_Script's
        // step to next.next always finds a waypoint.
        for (int i = 0; i < waypoints.Length; i++) waypoints[i].next = waypoints[(i + 1) % waypoints.Length];
        // Each checkpoint is a trigger, so the drive command sends it OnTriggerEnter with the
        // truck's collider.
        manager.checkpoints = new[] { new Vector3(0, 0, 50), new Vector3(40, 0, 100), new Vector3(-40, 0, 100) }.Select((p, i) => Checkpoint("Checkpoint" + i, p)).ToArray();

        GameObject floaty = new GameObject("TextFloaty");
        floaty.AddComponent<TextMesh>();
        floaty.AddComponent<Renderer>();
        manager.textFloaty = floaty.AddComponent<TextFloaty>();
        // The template leaves the scene list, so it gets no messages and doesn't show up in the
        // show command. RaceManager still holds a reference to it.
        Engine.Prefab(floaty);

        manager.positionTextures = new[] { Texture("FirstPlace"), Texture("SecondPlace"), Texture("ThirdPlace") };
        manager.skillSpeedPercents = new[] { 60f, 80f, 100f };
        manager.customSkin = Skin();
    }

    static GameObject Place(string name, Vector3 position, GameObject parent)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.position = position;
        return g;
    }

    static GameObject Truck(string name, Vector3 position)
    {
        GameObject truck = Place(name, position, null);
        // Each truck gets a plain collider, which isn't a trigger, and a RaceParticipant.
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<Collider>();
        truck.AddComponent<RaceParticipant>();
        return truck;
    }

    /// <summary>An AI truck under a parent object of its own, which time trial destroys.</summary>
    static AIcar_Script AiTruck(string name, Vector3 position)
    {
        GameObject truck = Truck(name, position);
        truck.transform.parent = new GameObject(name + "Parent").transform;
        AIcar_Script ai = truck.AddComponent<AIcar_Script>();
        // The truck's name is put before each wheel name, giving for example
        // "AITruck1FrontLeftWheel", so the names differ from the player's wheels.
        ai.frontLeftWheel = Wheel(name + WheelNames[0], truck);
        ai.frontRightWheel = Wheel(name + WheelNames[1], truck);
        ai.backLeftWheel = Wheel(name + WheelNames[2], truck);
        ai.backRightWheel = Wheel(name + WheelNames[3], truck);
        return ai;
    }

    static Checkpoint Checkpoint(string name, Vector3 position)
    {
        GameObject g = Place(name, position, null);
        // The checkpoint is 20 units wide on x and 1 unit on the other axes.
        g.transform.localScale = new Vector3(20, 1, 1);
        g.AddComponent<Renderer>();
        g.AddComponent<Collider>().isTrigger = true;
        Checkpoint checkpoint = g.AddComponent<Checkpoint>();
        // Green is the active colour and grey the inactive one.
        checkpoint.activeColor = new Color(0, 1, 0);
        checkpoint.inactiveColor = new Color(0.5f, 0.5f, 0.5f);
        return checkpoint;
    }
}
