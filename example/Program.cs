// The start of the game: builds the scene as the editor's scene would hold it, plays an input script a frame at
// a time and prints the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Build always runs before Play. Play only feeds frames and input to the objects that Build
/// registers, and Build starts with Engine.Reset, so frame, time and input begin at zero.
/// </summary>
public static class Scene
{
    static void Main(string[] args)
    {
        Build();
        // The first argument names a script file. With no arguments, all of standard input is read
        // before the first frame plays, so typed input only starts playing once the input ends.
        Play(args.Length > 0 ? File.ReadAllText(args[0]) : Console.In.ReadToEnd(), Console.Out);
    }

    /// <summary>
    /// The parent is set before the position, so under Unity's rule the given point is the object's
    /// world position whatever the parent's placement.
    /// </summary>
    static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.SetParent(parent);
        gameObject.transform.position = position;
        return gameObject;
    }

    /// <summary>
    /// Make gets no parent here, so each box is a root object with a Collider, and its local scale
    /// is also its world scale.
    /// </summary>
    static GameObject Box(string name, Vector3 position, Vector3 scale, string tag = "Untagged")
    {
        GameObject gameObject = Make(name, position, tag);
        gameObject.transform.localScale = scale;
        gameObject.AddComponent<Collider>();
        return gameObject;
    }

    /// <summary>
    /// A new AudioSource is added on each call, so an object given several clips holds one source
    /// per clip. The virus ends up with three: hit, death and bite. The clip is a bare named asset
    /// and nothing is loaded.
    /// </summary>
    static AudioSource Sound(GameObject gameObject, string clip)
    {
        AudioSource source = gameObject.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// The returned Health is not used by Build. The helper exists so the virus prefab and the
    /// dummy get the same hit and death clips.
    /// </summary>
    static Health AddHealth(GameObject gameObject)
    {
        Health health = gameObject.AddComponent<Health>();
        health.hitSound = Sound(gameObject, "virus hit");
        health.deathSound = Sound(gameObject, "virus death");
        return health;
    }

    /// <summary>Empties the engine and builds the game's scene in it, every component wired.</summary>
    public static void Build()
    {
        // Resetting first means a second Build does not keep the earlier scene's objects, routines
        // or pending destroys.
        Engine.Reset();
        Screen.resolutions = new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 144 } };
        Screen.width = 1920;
        Screen.height = 1080;

        // The ground is centred at y -0.5 with height 1, so its top is at y 0. The player at y 1
        // with height 2 has its bottom at 0, standing on it.
        Box("Ground", new Vector3(0, -0.5f, 0), new Vector3(60, 1, 60), "Ground");
        GameObject player = Box("Player", new Vector3(0, 1, 0), new Vector3(1, 2, 1), "Player");
        Rigidbody body = player.AddComponent<Rigidbody>();
        // Body is made at the player's own world point, so it sits at zero offset from its parent.
        Make("Body", new Vector3(0, 1, 0), parent: player.transform);

        GameObject camera = Make("Main Camera", new Vector3(0, 1, 0), "MainCamera");
        Camera view = camera.AddComponent<Camera>();
        AudioListener listener = camera.AddComponent<AudioListener>();
        // The muzzle is one unit ahead of the camera along z. It serves as both the bullet and the
        // laser spawn point.
        Transform muzzle = Make("Muzzle", new Vector3(0, 1, 1), parent: camera.transform).transform;
        // Sound here is the component type, which the generic argument selects, not the Sound
        // helper method above.
        Make("Sound", Vector3.zero).AddComponent<Sound>().david = listener;

        GameObject bullet = Box("Bullet", Vector3.zero, new Vector3(0.2f, 0.2f, 0.2f), "Projectile");
        Rigidbody bulletBody = bullet.AddComponent<Rigidbody>();
        bulletBody.useGravity = false;
        // Projectile.rb points at the prefab's own Rigidbody. When the prefab is copied,
        // Engine.Copy remaps it to the copy's Rigidbody, so each bullet moves its own body.
        bullet.AddComponent<Projectile>().rb = bulletBody;
        ProjData data = bullet.AddComponent<ProjData>();
        data.dmg = 10;
        data.type = "Bullet";
        // From here on, Engine.Find and Engine.Print skip this object, so templates never appear
        // in the printed scene, while their copies do.
        bullet.MakePrefab();
        GameObject laser = Make("Laser", Vector3.zero);
        laser.AddComponent<LineRenderer>();
        laser.MakePrefab();
        GameObject virus = Box("Virus", Vector3.zero, new Vector3(1, 1, 1), "Enemy");
        virus.AddComponent<NavMeshAgent>();
        AddHealth(virus);
        virus.AddComponent<EnemyMove>();
        virus.AddComponent<EnemyVariance>();
        EnemyAttack attack = virus.AddComponent<EnemyAttack>();
        attack.damage = 10;
        attack.hitSound = Sound(virus, "bite");
        virus.AddComponent<EnemyCollide>();
        virus.MakePrefab();

        // The dummy gets no NavMeshAgent, so the engine's per-frame agent movement never applies
        // to it.
        GameObject dummy = Box("Dummy", new Vector3(0, 1, 10), new Vector3(1, 1, 1), "Enemy");
        AddHealth(dummy);
        dummy.AddComponent<DummyVirus>();
        dummy.AddComponent<EnemyCollide>();

        GameObject spawner = Make("Spawner", new Vector3(12, 0.5f, 0));
        spawner.transform.localScale = new Vector3(6, 1, 6);
        SpawnPrefab spawn = spawner.AddComponent<SpawnPrefab>();
        spawn.prefab = virus;
        // The spawner is given the player's Rigidbody, not its GameObject.
        spawn.player = body;
        spawn.cooldown = 2;

        Box("Portal", new Vector3(-10, 1, 0), new Vector3(2, 2, 2)).AddComponent<TeleportPlayerTo>().teleportTo = new Vector3(0, 1, -8);

        GameObject speaker = Make("Speaker", new Vector3(0, 1, -20));
        PlaySoundInRange speakerZone = speaker.AddComponent<PlaySoundInRange>();
        speakerZone.audioSource = speaker.AddComponent<AudioSource>();
        speakerZone.pObject = body;
        GameObject jukebox = Make("Jukebox", new Vector3(8, 1, 8));
        PlayPlaylistInRange playlist = jukebox.AddComponent<PlayPlaylistInRange>();
        playlist.audioSource = jukebox.AddComponent<AudioSource>();
        playlist.pObject = body;
        playlist.folderName = "Playlist";

        GameObject miku = Box("Miku", new Vector3(-4, 1, 4), new Vector3(1, 2, 1));
        miku.AddComponent<Rigidbody>();
        Make("Mesh", new Vector3(-4, 1, 4), parent: miku.transform).AddComponent<SkinnedMeshRenderer>();

        GameObject sun = Make("Sun", new Vector3(0, 10, 0));
        // C# evaluates the assignment's left side first, so TimeController is added before the
        // Light it receives.
        sun.AddComponent<TimeController>().light = sun.AddComponent<Light>();

        GameObject hud = Make("HUD", Vector3.zero);
        Canvas hudCanvas = hud.AddComponent<Canvas>();
        hud.AddComponent<CapFrameRate>();
        hud.AddComponent<StopProgress>();
        GameObject fpsText = Make("FpsText", Vector3.zero, parent: hud.transform);
        fpsText.AddComponent<FpsCounter>().text = fpsText.AddComponent<TextMeshProUGUI>();
        Image cooldown = Make("Cooldown", Vector3.zero, parent: hud.transform).AddComponent<Image>();
        GameObject healthBar = Make("HealthBar", Vector3.zero, parent: hud.transform);
        HealthBarHandler healthBarHandler = healthBar.AddComponent<HealthBarHandler>();
        healthBarHandler.healthSlider = healthBar.AddComponent<Slider>();
        // The handler's health field receives the HUD's Canvas, not a Health component.
        healthBarHandler.health = hudCanvas;
        healthBarHandler.obj = player;
        GameObject pickUpIndicator = Make("PickUpIndicator", Vector3.zero, parent: hud.transform);

        Canvas inventory = Make("Inventory", Vector3.zero).AddComponent<Canvas>();
        Canvas startUI = Make("StartUI", Vector3.zero).AddComponent<Canvas>();
        Canvas deathScreen = Make("DeathScreen", Vector3.zero).AddComponent<Canvas>();

        // The player's scripts are added after every other object exists, so all their references
        // are already made. Engine sends Start in object order and then component order, so these
        // start after the HUD's scripts.
        PlayerMove move = player.AddComponent<PlayerMove>();
        move.rb = body;
        move.cameraTransform = camera.transform;
        player.AddComponent<PlayerJump>().rb = body;
        player.AddComponent<CamControl>().cameraTransform = camera.transform;
        PlayerShoot shoot = player.AddComponent<PlayerShoot>();
        shoot.camera = camera.transform;
        shoot.bulletFab = bulletBody;
        shoot.spawn = muzzle;
        shoot.cdIndicator = cooldown;
        shoot.laserPrefab = laser;
        shoot.laserSpawn = muzzle;
        shoot.range = 50;
        player.AddComponent<FiringMode>();
        player.AddComponent<BulletType>();
        HealthPlayer health = player.AddComponent<HealthPlayer>();
        health.deathScreen = deathScreen;
        health.deathSound = Sound(player, "player death");
        OpenInventory openInventory = player.AddComponent<OpenInventory>();
        openInventory.inventory = inventory;
        openInventory.startUI = startUI;
        PickUpMiku pickUp = player.AddComponent<PickUpMiku>();
        pickUp.keyBind = "E";
        pickUp.camera = view;
        pickUp.pickUp = miku;
        pickUp.pickUpIndicator = pickUpIndicator;
        player.AddComponent<InitTag>();
    }

    /// <summary>
    /// Plays an input script: a line is a frame, an optional count first repeats it, then held names and
    /// axis values (Name=value) parted by commas; "show" prints the scene, as does the end.
    /// </summary>
    public static void Play(string script, TextWriter output)
    {
        // The script is split on '\n' only. A trailing '\r' from Windows line ends is removed by
        // the Trim below.
        foreach (string raw in script.Split('\n'))
        {
            string line = raw.Trim();
            // Blank lines and lines starting with # play no frame.
            if (line == "" || line.StartsWith("#"))
            {
                continue;
            }
            // "show" prints the scene at that point between frames and plays no frame itself.
            if (line == "show")
            {
                output.Write(Engine.Print());
                continue;
            }
            // The pattern always matches. Group 1 is an optional leading count and group 2 is the
            // rest. For example, "30 W, Horizontal=0.5" gives count 30 and rest "W,
            // Horizontal=0.5". A bare "5" plays five frames with nothing held.
            Match match = Regex.Match(line, @"^(\d+)?\s*(.*)$");
            List<string> held = new List<string>();
            Dictionary<string, float> axes = new Dictionary<string, float>();
            // Entries are trimmed and empty ones dropped, so "W,,Space" holds W and Space.
            foreach (string item in match.Groups[2].Value.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                string[] axis = item.Split('=');
                // Only an item with exactly one '=' is an axis. "A=1=2" counts as a held name. A
                // value such as "0,5" is already split at its comma. A number float.Parse cannot
                // read throws and ends the run. A repeated axis name keeps its last value.
                if (axis.Length == 2)
                {
                    axes[axis[0].Trim()] = float.Parse(axis[1], CultureInfo.InvariantCulture);
                }
                else
                {
                    held.Add(item);
                }
            }
            // Each repeated frame gets the same held names. So "10 Space" makes Space a fresh
            // press only on the first of the ten frames, since GetButtonDown compares with the
            // previous frame. A count of 0 plays nothing.
            for (int count = match.Groups[1].Success ? int.Parse(match.Groups[1].Value) : 1; count > 0; count--)
            {
                Engine.Frame(held, axes);
            }
        }
        // The scene is printed at the end even when the last line was already "show".
        output.Write(Engine.Print());
    }
}
