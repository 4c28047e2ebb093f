// The engine's part that Unity's scene files play: each scene is set up in code with the fewest
// objects that its scripts need. Missing art is a blank placeholder: a named Font, Material or Mesh.
using System;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Add("Scenes/Menu", Menu);
        Add("Scenes/Comic", Comic);
        Add("Scenes/Bus", BusMap);
        for (int k = 0; k < 3; k++)
        {
            int stop = k;
            // A for loop shares one k across all its passes, so each lambda captures its own copy;
            // capturing k directly would give every level scene the value 3 when it loads.
            Add("Scenes/Level" + k, () => Level(stop));
        }
    }

    /// <summary>
    /// Setup runs again on every load, so each load builds fresh objects.
    /// </summary>
    static void Add(string path, Action setup) => Engine.Register(path, () =>
    {
        setup();
        Console.WriteLine("loaded " + path);
    });

    static GameObject Make(string name, float x, float y, float z, Transform parent = null)
    {
        var g = new GameObject(name);
        // The parent is set before the position, so the x, y and z given are world coordinates,
        // not offsets from the parent.
        g.transform.parent = parent;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static GameObject MainCamera(float x, float y, float z)
    {
        var camera = Make("Main Camera", x, y, z);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    /// <summary>Scene 0: the buttons Play, Credits and Quit stand at screen pixels (400, 416), (400, 300) and (400, 184).</summary>
    static void Menu()
    {
        var camera = MainCamera(-3, 0, -9);
        camera.AddComponent<SetCamera>();
        camera.AddComponent<LerpCamera>().enabled = false;

        var credits = Make("Credits", -3, -12, 0);
        credits.AddComponent<TextMesh>().text = "Credits";
        credits.SetActive(false);

        var fuente = Make("Fuente", 0, 0, 0);
        fuente.tag = "fuente";
        var chaca = fuente.AddComponent<CARGACHACA>();
        chaca.BABY = new Font { name = "BABY" };
        chaca.MEH = new Font { name = "MEH" };
        chaca.material = new Material { name = "Button" };
        chaca.ACTIVATETHISSHIT = credits;

        var options = Make("Menu", 0, 0, 0).AddComponent<MenuOptions>();
        options.Size = 3;
        options.xpos = -3;
        options.ypos = 2;
        // Strings is not public, so it is set through reflection. If the field is renamed,
        // GetField returns null and this line throws.
        typeof(MenuOptions).GetField("Strings", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(options, new[] { "Play", "Credits", "Quit" });
    }

    /// <summary>Scene 1: the camera pans over three panels while a bus drives below.</summary>
    static void Comic()
    {
        var camera = MainCamera(0, 0, -10).AddComponent<CameraComic>();
        camera.cameraPos_ = new[] { Make("Panel 1", 0, 0, 0).transform, Make("Panel 2", 8, 0, 0).transform, Make("Panel 3", 8, -6, 0).transform };
        camera.cameraSpeed_ = 0.01f;

        var bus = Make("Comic Bus", -4, -3, 0).AddComponent<MoveBus>();
        bus.Apoint = Make("Point A", -4, -3, 0).transform;
        bus.bpoint = Make("Point B", 4, -3, 0).transform;
    }

    /// <summary>The bus map: three stops, one for each level.</summary>
    static void BusMap()
    {
        var bus = Make("Bus", 0, 0, 0);
        var track = bus.AddComponent<BusTrack>();
        track.busSpeed = 0.02f;
        track.pathPositions = new Level[3];
        for (int k = 0; k < 3; k++)
        {
            // Stops at x -5, 0 and 5 and y 0, 1 and 0; each stop's levelNumber_ is its index in
            // pathPositions.
            track.pathPositions[k] = Make("Stop " + k, 5 * k - 5, k % 2, 0).AddComponent<Level>();
            track.pathPositions[k].levelNumber_ = k;
        }
        bus.AddComponent<Bus>();
        MainCamera(0, 0, -10).AddComponent<FollowGOCamera>().bus_ = bus;
    }

    /// <summary>
    /// A level: the player at (0, 0, -8) throws at a monument of three parts at (0, -2..2, 10), whose
    /// top part is at the screen's centre. A barrier stands at z 0 below y -0.5, and a ring of blocks
    /// turns around the monument's foot. Objects whose Awake reads their fields are woken once set.
    /// </summary>
    static void Level(int stop)
    {
        MainCamera(0, 2, -10);

        var assets = Make("Assets", 0, 0, 0);
        // The object stays inactive while its materials are set, and its Awake runs only on
        // SetActive(true), once they are in place.
        assets.SetActive(false);
        var manager = assets.AddComponent<AssetsManagerScript>();
        manager.transparentMaterial_ = new Material { name = "Red", color = new Color(1, 0, 0, 0.5f) };
        manager.rockMaterial_ = new Material { name = "Rock" };
        assets.SetActive(true);

        var monument = Make("Monument", 0, 0, 10).AddComponent<MainMonument>();
        monument.parts = new Monument[3];
        for (int i = 0; i < 3; i++)
        {
            // The parts go at world y -2, 0 and 2 under the monument, so they move with it.
            var part = Make("Part " + i, 0, 2 * i - 2, 10, monument.transform);
            part.transform.localScale = new Vector3(1.5f, 1.8f, 1.5f);
            part.AddComponent<MeshFilter>().mesh = new Mesh { name = "Rock" };
            part.AddComponent<MeshRenderer>().material = manager.rockMaterial_;
            monument.parts[i] = part.AddComponent<Monument>();
            // Each part has 3 lives in Level0 and 5 in Level2.
            monument.parts[i].life_ = 3 + stop;
        }

        var ball = Engine.Prefab(new GameObject("LavaBall"));
        ball.tag = "LavaBall";
        ball.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        ball.AddComponent<ITEM_Projectile>();
        ball.AddComponent<Rigidbody>().useGravity = false;
        ball.AddComponent<SphereCollider>();

        var player = Make("Player", 0, 0, -8);
        // As with Assets, the player's Awake waits until anim_, destination and projectile are
        // set.
        player.SetActive(false);
        player.AddComponent<CharacterMovement>().anim_ = player.AddComponent<Animator>();
        var weapon = player.AddComponent<ITEM_Weapon>();
        weapon.destination = monument.transform;
        weapon.projectile = ball;
        player.SetActive(true);

        var block = Engine.Prefab(new GameObject("Block"));
        block.AddComponent<MeshFilter>().mesh = new Mesh { name = "Cube" };
        block.AddComponent<MeshRenderer>().material = manager.rockMaterial_;
        var blockCollider = block.AddComponent<MeshCollider>();
        blockCollider.convex = true;
        blockCollider.isTrigger = true;

        var barrier = Make("Barrier", 0, 0, 0).AddComponent<MASTER_Barrier>();
        barrier.blockPrefab = block;
        // The barrier spans x -4 to 4 and y -4 to -0.5, at z 0 between the player and the
        // monument.
        barrier.leftLimit = Make("Barrier Left", -4, -4, 0, barrier.transform).transform;
        barrier.rightLimit = Make("Barrier Right", 4, -0.5f, 0, barrier.transform).transform;

        var ring = Make("Ring", 0, 0, 10).AddComponent<CHILD_CircularBarrier>();
        ring.blockPrefab = block;
        // Relative to the ring, the bottom limit is 3 below it and the top limit 1 below it and 3
        // out.
        ring.leftLimit = Make("Ring Bottom", 0, -3, 10, ring.transform).transform;
        ring.rightLimit = Make("Ring Top", 3, -1, 10, ring.transform).transform;

        var flag = Make("Flag", -6, 3, 5).AddComponent<LerpRotation>();
        flag.minAngle = -20;
        flag.maxAngle = 20;

        var lava = Engine.Prefab(new GameObject("Lava"));
        lava.transform.localScale = new Vector3(30, 0.1f, 30);
        lava.AddComponent<MeshRenderer>().material = new Material { name = "Lava" };
        lava.AddComponent<ColorLerp>();
        Make("Lava Spawner", 0, 0, 0).AddComponent<instanciateshit>().something = lava;
    }
}
