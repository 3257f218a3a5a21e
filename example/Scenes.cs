// The two scenes, built from the project's scripts as Unity's scene files would hold them. Scene
// objects are named after the field that refers to them; Wire makes and hands on the rest.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu and Game scenes in code for Engine. Register maps each name to a builder, which
/// Engine's switch runs with Awake held back until the whole scene exists. A builder places objects
/// with World, finds or makes named UI objects with Ui, and sets the references the scripts need by
/// hand. Wire then fills each public reference still empty, and Hide deactivates named objects
/// last. Because Ui reuses an object of the same name, names tie the pieces together: a field, a
/// label and a Hide entry all reach one object, and whatever is built before Wire is what Wire
/// finds.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Menu", BuildMenu);
        Engine.RegisterScene("Game", BuildGame);
    }

    static void BuildMenu()
    {
        var menu = new GameObject("Menu").AddComponent<Menu>();
        // Sliders and the mask image are made before Wire. A Menu field of that name and type, if
        // any, gets them with their ranges rather than a fresh component.
        Slide("sliderGraph", 1, 3, 2);
        Slide("sliderSensytiv", 0.5f, 5, 2);
        Ui("ImageMaskLoad").AddComponent<Image>().rectTransform.sizeDelta = new Vector2(0, 40);
        Wire(menu);
        // Hide runs after Wire, and Ui makes any name still missing, so these end as inactive
        // objects either way.
        Hide("ObjectLoading", "Settings");
        var music = new GameObject("MusicFone").AddComponent<MusicFone>();
        music._AudioSource = music.gameObject.AddComponent<AudioSource>();
        music._AudioSource.clip = new AudioClip { name = "Theme" };
        music._AudioSource.Play();
        new GameObject("OpenURLBut").AddComponent<OpenURLBut>();
        // Each label shows its English text first, and both texts are kept on its Language script.
        Labels(("LabelPlay", "Играть", "Play"), ("LabelSettings", "Настройки", "Settings"));
    }

    static void BuildGame()
    {
        // A 400 m box centred 0.5 m down, so its top is the ground at y 0.
        World("Ground", 0, -0.5f, 0, "terrain").AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);
        // The Plot is House[0]'s lot and the zone to build in; on Ignore Raycast, as trigger zones are.
        var plot = World("Plot", 0, 0, 0, "Stroi");
        plot.layer = 2;
        // A standing trigger, 16 by 16 m around the origin, from y 0 to 3. The player, starting at
        // (0, 0, -6), begins inside it.
        Box(plot, new Vector3(16, 3, 16), true, true);
        var orenda = plot.AddComponent<Orenda>();
        // Kept inactive with its renderer off; it becomes House[0]'s BoxColliderEmpty below.
        var emptyLot = World("BoxColliderEmpty", 0, 0, 0, parent: plot);
        emptyLot.AddComponent<MeshRenderer>().enabled = false;
        emptyLot.SetActive(false);
        // The lot's info sign stands on it.
        World("buttonInfo", 0, 4, 0, parent: plot);
        var opening = World("WallOpening", 4, 1, 6);
        // Not standing, so the 2 m box is centred on the opening's position and spans y 0 to 2.
        Box(opening, new Vector3(1.2f, 2, 0.2f));
        opening.AddComponent<PosWindow>()._PosWindow = World("WindowPoint", 4, 0.5f, 6, parent: opening);

        var player = World("Player", 0, 0, -6);
        Box(player, new Vector3(0.6f, 2, 0.6f), false, true);
        player.AddComponent<TriggerStroy>();
        // 1.6 m above the player; Play's Look keeps this offset when it moves the player.
        var cam = World("PlayerCamera", 0, 1.6f, -6, parent: player);
        cam.AddComponent<FP_CameraLook>();
        // 3 m in front of the camera. It is built before the pieces, so their Ui("PosSpawn") finds
        // it instead of making a bare UI object.
        var posSpawn = World("PosSpawn", 0, 1.6f, -3, parent: cam);
        World("OBPilesos", 0, 1.3f, -5.5f, parent: cam).SetActive(false);
        World("OBSkrebok", 0, 1.3f, -5.5f, parent: cam).SetActive(false);
        World("SpawnPacket", 0, 1.3f, -5.2f, parent: cam);

        string[,] names = { { "Участок", "Empty lot" }, { "Дом за рекламу", "Ad house" }, { "Дом у озера", "Lake house" }, { "Вилла", "Villa" } };
        int[] costs = { 20000, 100000, 150000, 300000 };
        var houses = new GameManagers.HouseClass[4];
        // House i stands at x = 40·i. For i = 2 that is the Lake house, cost 150000, with CamPos2
        // at (80, 3, -15) and House2 at (80, 0, 10). Only House[0] is empty, being the Plot with
        // its empty lot.
        for (int i = 0; i < 4; i++)
            houses[i] = new GameManagers.HouseClass
            {
                NameHouse = names[i, 0], NameHouseENG = names[i, 1], CostHouse = costs[i], EmptyHouse = i == 0,
                TransformCamPos = World("CamPos" + i, 40 * i, 3, i == 0 ? -6 : -15).transform,
                House = i == 0 ? plot : World("House" + i, 40 * i, 0, 10),
                BoxColliderEmpty = i == 0 ? emptyLot : null,
            };
        // Only the Villa, index 3, gets HouseLife, with a renderer whose material is named Villa.
        var life = houses[3].House.AddComponent<HouseLife>();
        life._MeshRenderer1 = Renderer(houses[3].House, "Villa");
        var gm = new GameObject("GameManagers").AddComponent<GameManagers>();
        gm.House = houses;
        gm.ImagesVib = Enumerable.Range(0, 4).Select(i => Ui("ImageVib" + i).AddComponent<Image>()).ToArray();
        // The four images sit 60 apart at y -200: x = 0, 60, 120, 180.
        for (int i = 0; i < 4; i++) gm.ImagesVib[i].rectTransform.anchoredPosition = new Vector2(60 * i, -200);
        gm.Camera1 = World("Camera1", 0, 3, -6);

        var tutorial = new GameObject("Tutorial").AddComponent<Tutorial>();
        // Pages 1 to 5. TutorPage1 to TutorPage4 are hidden below, which leaves the first page
        // shown.
        tutorial.Texts = Enumerable.Range(0, 5).Select(i => Label("TutorPage" + i, "Page " + (i + 1))).ToArray();

        Slide("sliderGraph", 1, 3, 2);
        Slide("sliderSensytiv", 0.5f, 5, 2);
        new GameObject("SettingGame").AddComponent<SettingGame>();

        var builds = new GameObject("ControlBuilds").AddComponent<ControlBuilds>();
        // Built before the pieces, so Piece's Ui("ParentDetals") finds this world object and puts
        // each piece under it.
        builds.ParentDetals = World("ParentDetals", 0, 0, 0);
        builds.PosSpawn = posSpawn;
        Slide("SliderDistance", 2, 6, 3);
        builds.NamesWindows = new[] { "Window" };
        builds.NamesDoors = new[] { "DoorFrame" };
        // Each category is a button under its holder with a title label, and its name becomes the
        // category's NameItems.
        GameObject parts = Category("Construction", "ObjectButtonHouseBuild"), interior = Category("Interior", "ObjectButtonInterer");
        // Codes run 1 to 8 in list order across both categories. SaveLoad.ObjectsSpawn below is
        // built in the same order, so index k holds the piece with code k + 1.
        builds.Items = new[]
        {
            new ControlBuilds.ItemsClass { NameItems = parts.name, ItemClass = new[]
            {
                Piece("Floor", "PolGraz", 500, 1, new Vector3(1, 0.1f, 1), cam, g => Grime(g, true)),
                Piece("Wall", "WindowGraz", 400, 2, new Vector3(1, 2.5f, 0.2f), cam, g => Grime(g, true)),
                Piece("Window", "OB", 800, 3, new Vector3(1, 1, 0.2f), cam, g => Grime(World("Glass", 0, 0.5f, 0, "WindowGraz", g), true)),
                Piece("DoorFrame", "OB", 1000, 4, new Vector3(1, 2, 0.2f), cam, g => Door(World("DoorLeaf", 0, 1, 0, "Door", g), 2)),
            } },
            new ControlBuilds.ItemsClass { NameItems = interior.name, ItemClass = new[]
            {
                Piece("Sofa", "type1", 1500, 5, new Vector3(2, 0.8f, 1), cam),
                Piece("Table", "type2", 700, 6, new Vector3(1, 0.8f, 1), cam),
                Piece("Bed", "type3", 2000, 7, new Vector3(2, 0.6f, 1.5f), cam),
                Piece("Lamp", "OB", 300, 8, new Vector3(0.3f, 1.5f, 0.3f), cam),
            } },
        };
        builds.ButtonsBuildMenu = Enumerable.Range(0, 4).Select(i => Ui("BuildButton" + i).AddComponent<Button>()).ToArray();
        foreach (var b in builds.ButtonsBuildMenu) { b.gameObject.AddComponent<Image>(); b.gameObject.SetActive(false); }
        builds.TextCostButtons = Enumerable.Range(0, 4).Select(i => Label("TextCostButton" + i, "")).ToArray();
        builds._AudioSource = builds.gameObject.AddComponent<AudioSource>();
        builds.TextCost = Label("TextCost", "0");

        var save = new GameObject("SaveLoad").AddComponent<SaveLoad>();
        save.ObjectsSpawn = builds.Items.SelectMany(c => c.ItemClass).Select(i => i.Prefab).ToArray();

        var tools = new GameObject("PilesosAndScrebok").AddComponent<PilesosAndScrebok>();
        tools.Distance = 3;
        tools.RayObject = cam.transform;
        tools._Animator = cam.AddComponent<Animator>();
        tools._AudioSource = tools.gameObject.AddComponent<AudioSource>();
        var packet = new GameObject("Paket") { tag = "Paket" };
        packet.AddComponent<Paket>();
        packet.AddComponent<Rigidbody>();
        Box(packet, new Vector3(0.4f, 0.4f, 0.4f));
        // Prefab marks the packet and its children as an asset, so it is not in Engine.Live. It
        // never awakes, Wire below skips it, and only Instantiate copies join the scene.
        tools.PrefabPacket = Engine.Prefab(packet);

        var remover = cam.AddComponent<RayDestroy>();
        remover.Distance = 5;
        remover.ObjectIterfaceButDestroy = Ui("InterfaceButBuildsDestroy");

        // Every script in the scene is wired, inactive pieces included. The list is taken first
        // because Wire can create objects and components while it runs.
        foreach (var script in Engine.Live.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList()) Wire(script);
        // Added after the wiring, so Wire leaves this script's fields as they are.
        Ui("TextWarningBuild").AddComponent<TextDisabl>();
        Hide("MenuPause", "PlayerCanvas", "Settings", "TextWarningBuild", "MenuObject", "ObjectReklama", "InterfaceButBuild",
            "InterfaceButBuildsDestroy", "InterfaceInventory", "ButtonUseDetal", "ImageButRotate", "ObjectStrelka", "ObjectStrelka1",
            "ObjecDohodi", "Oreanda", "ButtonUse", "ButtonBackSP", "ObjectLoad", "ObjectCircleAim", "ImageCircle2", "ButtonNextBuy",
            "ObjectCostBlue", "ReklamaHouse", "TutorPage1", "TutorPage2", "TutorPage3", "TutorPage4");

        // The town: grime to clean, the bin, a door, tools lying about, a walker and a clock.
        Grime(Box(World("FloorDirt", 20, 0.05f, -20, "PolGraz"), new Vector3(2, 0.1f, 2)), false).FadeA = 100;
        // Town grime is not a piece, so its WindowGraz is enabled from the start.
        Grime(Box(World("WindowDirt", 20, 1.5f, -30, "WindowGraz"), new Vector3(1.5f, 1.5f, 0.1f)), false).FadeA = 100;
        Box(World("Bin", 10, 0.5f, -20, "Musorka"), new Vector3(1, 1, 1));
        // The town door is on layer 0; a door leaf inside a DoorFrame piece is on layer 2.
        Door(Box(World("Door", 10, 1, -30, "Door"), new Vector3(1, 2, 0.2f)), 0);
        Box(World("Vacuum", 0, 0.25f, -20, "Pilesos"), new Vector3(0.5f, 0.5f, 0.5f));
        Box(World("Scraper", 0, 0.25f, -30, "Skrebok"), new Vector3(0.5f, 0.5f, 0.5f));
        World("Walker", -20, 0, -20).AddComponent<PeoplesWalk>().wayPoints =
            new[] { World("WayPoint0", -20, 0, -20), World("WayPoint1", -20, 0, -30), World("WayPoint2", -30, 0, -30) };
        var clock = Label("Clock", "");
        clock.gameObject.AddComponent<timer>().timerw = clock;
        Labels(("LabelPause", "Пауза", "Pause"), ("LabelRent", "Сдать в аренду", "Rent out"));
    }

    /// <summary>A preview piece for building: under ParentDetals, inactive, on Ignore Raycast, with a
    /// trigger box standing on the ground.</summary>
    static ControlBuilds.ItemClass Piece(string name, string tag, int cost, int code, Vector3 size, GameObject cam, Action<GameObject> extra = null)
    {
        // World parents the piece under ParentDetals, and the piece ends inactive. Switch awakens
        // only active objects, so a piece's scripts get no Awake during the switch.
        var g = World(name, 0, 0, 0, tag, Ui("ParentDetals"));
        g.layer = 2;
        var shader = g.AddComponent<OnTriggerShader>();
        shader.MatsRend = new[] { Renderer(g, name) };
        shader._RayControl = g.AddComponent<RayControl>();
        shader._RayControl.ParentSpawn = Ui("PosSpawn");
        shader._RayControl.RayCam = cam.transform;
        g.AddComponent<NumberCode>().NumberCodeDetal = code;
        Box(g, size, true, true);
        // Extras run while the piece is still active, after its renderer and trigger are in place.
        extra?.Invoke(g);
        g.SetActive(false);
        return new ControlBuilds.ItemClass { NamePrefab = name, Prefab = g, SpritePrefab = new Sprite { name = name }, Cost = cost };
    }

    /// <summary>Grime on the object: a WindowGraz fading its own renderer; on a piece it starts
    /// disabled and clean, as the build code turns it on.</summary>
    static WindowGraz Grime(GameObject g, bool piece)
    {
        var grime = g.AddComponent<WindowGraz>();
        // The object's existing renderer comes first. A Floor or Wall piece reuses the one Piece
        // made, shared with MatsRend, while the Window's Glass child gets a new one named Glass.
        grime._MeshRenderers = new[] { g.GetComponent<MeshRenderer>() ?? Renderer(g, g.name) };
        grime.enabled = !piece;
        return grime;
    }

    static GameObject Door(GameObject g, int layer)
    {
        g.layer = layer;
        var door = g.AddComponent<OnDoor>();
        // Both clips last 1 s, so Animation.isPlaying stays true for a second after Play.
        door._Animation = g.AddComponent<Animation>();
        door._clipOpenDoor = new AnimationClip { name = "DoorOpen", length = 1 };
        door._clipCloseDoor = new AnimationClip { name = "DoorClose", length = 1 };
        return g;
    }

    static GameObject Category(string name, string holder)
    {
        var button = Ui(name);
        button.AddComponent<Image>();
        button.transform.SetParent(Ui(holder).transform);
        Label(name + "Title", name).transform.SetParent(button.transform);
        return button;
    }

    static MeshRenderer Renderer(GameObject g, string material)
    {
        var r = g.AddComponent<MeshRenderer>();
        // One material, named as given, on a Mobile/Diffuse shader. Instantiate clones materials,
        // so copies do not share it.
        r.materials = new[] { new Material { name = material, shader = Shader.Find("Mobile/Diffuse") } };
        return r;
    }

    /// <summary>A box around the object's position, or standing on it.</summary>
    static GameObject Box(GameObject g, Vector3 size, bool trigger = false, bool standing = false)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        // Standing lifts the centre by half the height so the bottom sits at the position: a 2 m
        // box spans y 0 to 2.
        box.center = new Vector3(0, standing ? size.y / 2 : 0, 0);
        box.isTrigger = trigger;
        return g;
    }

    static GameObject World(string name, float x, float y, float z, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.SetParent(parent.transform);
        // The position is set after parenting, so the given coordinates are world ones whatever
        // the parent.
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>The scene object of that name, or a new UI object with it.</summary>
    static GameObject Ui(string name) => Engine.Live.FirstOrDefault(g => g.name == name) ?? new GameObject(name, typeof(RectTransform));

    static Text Label(string name, string text)
    {
        // Ui reuses an existing object, so the Text lands on the same object that Labels gives its
        // Language script.
        var label = Ui(name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void Labels(params (string name, string rus, string eng)[] labels)
    {
        foreach (var (name, rus, eng) in labels)
        {
            var language = Ui(name).AddComponent<Language>();
            language.Text = Label(name, eng);
            language.TextRus = rus;
            language.TextEng = eng;
        }
    }

    static void Slide(string name, float min, float max, float value)
    {
        var slider = Ui(name).AddComponent<Slider>();
        // Range first, then the value, so the value is set against the final range.
        slider.minValue = min;
        slider.maxValue = max;
        slider.value = value;
    }

    static void Hide(params string[] names)
    {
        foreach (var name in names) Ui(name).SetActive(false);
    }

    /// <summary>Hands each reference that the scene left empty the object named after the field (made
    /// when missing), the scene's script of that type, or a blank asset (sprite, clip).</summary>
    static void Wire(MonoBehaviour script)
    {
        foreach (var f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            var type = f.FieldType;
            // What the player last chose or aimed at starts empty.
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || (UnityEngine.Object)f.GetValue(script)
                || f.Name.StartsWith("Last") || f.Name == "ObjectSelectDetal") continue;
            object value;
            // A GameObject field gets the object named after it, found or newly made as a UI
            // object.
            if (type == typeof(GameObject)) value = Ui(f.Name);
            else if (typeof(MonoBehaviour).IsAssignableFrom(type))
                value = Engine.Live.Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
            else if (typeof(Component).IsAssignableFrom(type)) value = Ui(f.Name).GetComponent(type) ?? Ui(f.Name).AddComponent(type);
            else
            {
                // Anything else, such as a Sprite or AudioClip, is a new blank instance named
                // after the field.
                var asset = (UnityEngine.Object)Activator.CreateInstance(type);
                asset.name = f.Name;
                value = asset;
            }
            f.SetValue(script, value);
        }
    }
}
