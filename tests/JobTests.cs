/*
 * Each test drives the example scene through scripted input and checks the objects, components and
 * log text that result. The constructor builds a fresh scene before each test. Play captures
 * everything written during a script, and the other helpers read state back through the engine.
 * Within one test, each Play call continues from the state the previous one left. Later steps rely
 * on earlier ones, such as a turned camera, a cycled firing mode or a damaged enemy.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays an input script through the example's scene and checks what the job shows.</summary>
public class JobTests
{
    /// <summary>
    /// xUnit creates a new instance for every test, so this constructor gives each test its own
    /// freshly built scene and keeps results from leaking between tests.
    /// </summary>
    public JobTests()
    {
        Scene.Build();
    }

    /// <summary>Plays the script on the built scene; returns the log lines and the printed scene.</summary>
    static string Play(string script)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is swapped for the buffer so log lines written through Console land in
        // the returned string as well as those written to output directly.
        Console.SetOut(output);
        try
        {
            Scene.Play(script, output);
        }
        finally
        {
            // Restoring in finally keeps a failing script from leaving the console redirected for
            // later tests.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    /// <summary>
    /// Counts printed scene lines that begin with the name followed by " [". The bracket keeps a
    /// shorter name from also matching longer ones that start with it.
    /// </summary>
    static int Count(string name) => Engine.Print().Split('\n').Count(line => line.StartsWith(name + " ["));

    /// <summary>
    /// The default tolerance of 0.05 absorbs the drift of stepped physics; the message shows both
    /// vectors when it fails.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float within = 0.05f) => Assert.True(Vector3.Distance(expected, actual) <= within, $"{actual} is not near {expected}");

    /// <summary>
    /// Parses with the invariant culture so a printed value such as "1.50" reads the same on any
    /// machine locale.
    /// </summary>
    static float Number(Group group) => float.Parse(group.Value, CultureInfo.InvariantCulture);

    /// <summary>
    /// Clones the Spawner's prefab at the given point with no rotation, putting a virus wherever a
    /// test needs one.
    /// </summary>
    static GameObject Spawn(Vector3 position) => UnityEngine.Object.Instantiate(Get<SpawnPrefab>("Spawner").prefab, position, Quaternion.identity);

    [Fact]
    public void MouseLookTurnsTheCameraWithPitchClampedAndFollowsThePlayer()
    {
        Play("Mouse X=4.5, Mouse Y=20\n2");
        Transform camera = Engine.Find("Main Camera").transform;
        // Mouse X=4.5 yields a yaw of 45 degrees. The second Play's downward input lands at 80,
        // not at the sum of both moves, which shows the pitch is clamped.
        Assert.Equal(-65, camera.localRotation.eulerAngles.x, 2);
        Assert.Equal(45, camera.localRotation.eulerAngles.y, 2);
        Assert.Equal(Engine.Find("Player").transform.position, camera.position);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        Play("Mouse Y=-40\n2");
        Assert.Equal(80, camera.localRotation.eulerAngles.x, 2);
    }

    [Fact]
    public void FiringModeCyclesSemiAutoBurstSemiAndPlayerShootFollows()
    {
        FiringMode firingMode = Get<FiringMode>("Player");
        // The mode starts as Semi, so one Y moves it to Auto. Each later Y advances it through
        // Burst and then Semi again.
        Assert.Contains("currentFireMode=Auto", Play("Y"));
        Assert.Equal(FireMode.Auto, firingMode.GetFireMode());
        Assert.Contains("currentFireMode=Burst", Play("1\nY"));
        Assert.Contains("currentFireMode=Semi", Play("1\nY"));
        Assert.Equal(FireMode.Semi, firingMode.GetFireMode());
    }

    [Fact]
    public void AnInvalidFiringKeyBindWarnsAndFallsBackToY()
    {
        Get<FiringMode>("Player").keyBind = "Nope";
        // The bad key bind is set before the first frame, so the warning appears in frame 1 and Y
        // still works as the fallback.
        Assert.Contains("[frame 1] warning: Invalid key bind 'Nope'. Defaulting to 'Y'.", Play("1\nY"));
        Assert.Equal(FireMode.Auto, Get<FiringMode>("Player").GetFireMode());
    }

    [Fact]
    public void MiddleMouseButtonTogglesBulletAndLaser()
    {
        Assert.Contains("bulletType=Laser", Play("Mouse2\n3 Mouse2"));
        Assert.Equal(BulletTypes.Laser, Get<BulletType>("Player").GetBulletType());
        Assert.Contains("bulletType=Bullet", Play("1\nMouse2"));
    }

    [Fact]
    public void InventoryTogglesAndCancelHidesTheStartScreen()
    {
        Play("Inventory");
        Assert.True(Engine.Find("Inventory").activeSelf);
        Assert.True(Engine.Find("StartUI").activeSelf);
        Play("1\nInventory, Cancel");
        Assert.False(Engine.Find("Inventory").activeSelf);
        Assert.False(Engine.Find("StartUI").activeSelf);
    }

    [Fact]
    public void SunTurnsOneDegreeEveryTwoSeconds()
    {
        Play("280");
        // After 280 frames the angle still reads 0. Ten more frames are enough to reach one
        // degree.
        Assert.Equal(0, Engine.Find("Sun").transform.rotation.eulerAngles.x, 2);
        Play("10");
        Assert.Equal(1, Engine.Find("Sun").transform.rotation.eulerAngles.x, 2);
    }

    [Fact]
    public void FpsCounterShowsCurrentAverageLowAndHigh()
    {
        Play("10");
        Assert.Equal("Current: 144 FPS\nAvg: 136 FPS\nLow: 60 FPS\nHigh: 144 FPS", Get<TMPro.TextMeshProUGUI>("FpsText").text);
    }

    [Fact]
    public void FrameRateIsCappedAtTheHighestRefreshRateAndEachModeLogged()
    {
        string output = Play("1");
        Assert.Equal(144, Application.targetFrameRate);
        Assert.Contains("[frame 1] 1280x720 : 60", output);
        Assert.Contains("[frame 1] 1920x1080 : 144", output);
    }

    [Fact]
    public void PlayerChildrenTakeItsTag()
    {
        Assert.Equal("Untagged", Engine.Find("Body").tag);
        Play("1");
        Assert.Equal("Player", Engine.Find("Body").tag);
    }

    [Fact]
    public void HealthBarShowsTheCallersValue()
    {
        Play("1");
        Get<HealthBarHandler>("HealthBar").UpdateHealthBar(40);
        Assert.Equal(40, Get<Slider>("HealthBar").value);
    }

    [Fact]
    public void WalkingFollowsTheCameraSprintDoublesAndAFallRespawns()
    {
        Rigidbody body = Get<Rigidbody>("Player");
        // Mouse X=9 is twice the 45-degree turn above, so the player faces +x and walking forward
        // gives a velocity of (6, 0, 0). Holding LeftShift doubles this to 12.
        Play("Mouse X=9\n100 Vertical=1");
        Near(new Vector3(6, 0, 0), body.linearVelocity);
        Assert.True(body.position.x > 3);
        Play("5 Vertical=1, LeftShift");
        Near(new Vector3(12, 0, 0), body.linearVelocity);

        // The player is dropped below the world; within three frames it should be back at the
        // respawn point (0, 1, 0).
        body.position = new Vector3(5, -11, 5);
        Play("3");
        Near(new Vector3(0, 1, 0), body.position);
    }

    [Fact]
    public void TwoJumpsInTheAirAndANewTouchOfGroundRestoresThem()
    {
        Rigidbody body = Get<Rigidbody>("Player");
        // The two Space presses spend both jumps in the air, so jumps reads 0. A third press only
        // lets the upward velocity fall under 2. After 300 frames the player is back on the
        // ground, and a jump again exceeds 3.
        Play("10\nSpace\n30\nSpace\n60");
        Assert.True(body.position.y > 3);
        Assert.Contains("PlayerJump: jumps=0.00", Engine.Print());
        Play("Space\n5");
        Assert.True(body.linearVelocity.y < 2);
        Play("300\nSpace\n10");
        Assert.True(body.linearVelocity.y > 3);
    }

    [Fact]
    public void BulletsFireOnceASemiPressWhileHeldOnAutoAndThreeInABurst()
    {
        Image cooldown = Get<Image>("Cooldown");
        // A Semi press fires one bullet at 20 units per second along +x. The cooldown image is red
        // just after the shot and green 20 frames later.
        Play("Mouse X=9\n60\n30 Fire1");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Near(new Vector3(20, 0, 0), Get<Rigidbody>("Bullet(Clone)").linearVelocity);
        Assert.Equal(Color.red, cooldown.color);
        Play("20");
        Assert.Equal(Color.green, cooldown.color);

        // The second Y switches to Auto, and holding Fire1 for 144 frames adds four bullets, for
        // five in all. The third Y switches to Burst, where a single press adds three more, for
        // eight.
        Play("Y\n1\n144 Fire1");
        Assert.Equal(5, Count("Bullet(Clone)"));
        Play("Y\n80\nFire1\n30");
        Assert.Equal(8, Count("Bullet(Clone)"));
    }

    [Fact]
    public void LaserDamagesAHealthAndDrawsALineThatFadesAndGoes()
    {
        Play("Mouse2\n60\nFire1");
        Assert.Equal(90, Get<Health>("Dummy").cHealth);
        Assert.True(Get<Health>("Dummy").hitSound.isPlaying);
        LineRenderer line = Get<LineRenderer>("Laser(Clone)");
        // The dummy stands at z=10 and its box is one unit deep. The ray therefore enters its near
        // face at z = 10 - 0.5 = 9.5, which is where the line ends.
        Assert.Equal(new[] { new Vector3(0, 1, 1), new Vector3(0, 1, 9.5f) }, line.positions);
        Play("20");
        // 20 frames later the alpha is partway through fading, with both ends equal. After 30 more
        // frames the laser object is gone.
        Assert.InRange(line.startColor.a, 0.01f, 0.99f);
        Assert.Equal(line.startColor.a, line.endColor.a);
        Play("30");
        Assert.Null(Engine.Find("Laser(Clone)"));
    }

    [Fact]
    public void LaserThatMissesIsDrawnToFullRange()
    {
        Play("Mouse X=9\n60\nMouse2\n1\nFire1");
        // With nothing ahead along +x, the line's far end sits 50 units out, at (50, 1, 0).
        Near(new Vector3(50, 1, 0), Get<LineRenderer>("Laser(Clone)").positions[1]);
    }

    [Fact]
    public void BulletHittingAHealthDealsTenAndGoesAndOneHittingABodyStops()
    {
        Play("60\nFire1");
        ProjData data = Get<ProjData>("Bullet(Clone)");
        Assert.Equal((10, "Bullet"), (data.getDmg(), data.getType()));
        Play("60");
        Assert.Equal(90, Get<Health>("Dummy").cHealth);
        Assert.Equal(0, Count("Bullet(Clone)"));

        // Turning 45 degrees the other way aims at Miku. The bullet that hits it stays in the
        // scene and stops, and Miku itself is not set moving.
        Play("Mouse X=-4.5\n60\nFire1\n60");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Bullet(Clone)").linearVelocity);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Miku").linearVelocity);
    }

    [Fact]
    public void EnemyHealthFallsWithDamageAndAtZeroTheEnemyIsGone()
    {
        Get<PlayerShoot>("Player").damage = 100;
        Play("Mouse2\n60\nFire1");
        Assert.Null(Engine.Find("Dummy"));
        AudioSource oneShot = Get<AudioSource>("One shot audio");
        // The death sound plays from a separate object left at the dummy's last position, since
        // the dummy itself has been removed.
        Assert.Equal(new Vector3(0, 1, 10), oneShot.transform.position);
        Assert.Equal("virus death", oneShot.clip.name);
        Assert.True(oneShot.isPlaying);
    }

    [Fact]
    public void DummyAtATenthOfItsHealthLeavesACopyNearbyAndDies()
    {
        Get<PlayerShoot>("Player").damage = 80;
        // 80 damage leaves 20 health. The next hit of 10 brings it to 10, a tenth of the 100
        // maximum. That hit removes the dummy and leaves a clone at full health within 5 units on
        // x and z, at the same height.
        Play("Mouse2\n60\nFire1\n1");
        Assert.Equal(20, Get<Health>("Dummy").cHealth);
        Get<PlayerShoot>("Player").damage = 10;
        Play("60\nFire1\n1");
        Assert.Null(Engine.Find("Dummy"));
        Vector3 offset = Engine.Find("Dummy(Clone)").transform.position - new Vector3(0, 1, 10);
        Assert.True(Math.Abs(offset.x) <= 5 && offset.y == 0 && Math.Abs(offset.z) <= 5, offset.ToString());
        Assert.Equal(100, Get<Health>("Dummy(Clone)").cHealth);
    }

    [Fact]
    public void BiteDealsDamageOncePerCooldownAndSoonerWhileContactLasts()
    {
        HealthPlayer health = Get<HealthPlayer>("Player");
        // 220 frames let the player settle before a virus is placed one unit beside it. Its first
        // bite lands within 5 frames, and 130 more frames pass with no second bite.
        Play("220");
        EnemyAttack attack = Spawn(new Vector3(1, 1, 0)).GetComponent<EnemyAttack>();
        Play("5");
        Assert.Equal(90, health.cHealth);
        Assert.True(attack.hitSound.isPlaying);
        Play("130");
        Assert.Equal(90, health.cHealth);
        Play("20");
        Assert.Equal(80, health.cHealth);

        // With stayModifier at 3, the next bite comes within 80 frames while contact lasts.
        attack.stayModifier = 3;
        Play("80");
        Assert.Equal(70, health.cHealth);
    }

    [Fact]
    public void PlayerDeathShowsTheDeathScreenOnce()
    {
        HealthPlayer health = Get<HealthPlayer>("Player");
        GameObject deathScreen = Engine.Find("DeathScreen");
        Play("220");
        health.cHealth = 10;
        Spawn(new Vector3(1, 1, 0));
        Play("5");
        Assert.True(health.IsDead());
        Assert.True(deathScreen.activeSelf);
        Assert.True(health.deathSound.isPlaying);
        // After the screen is hidden by hand, repeated bites push health below zero, yet the
        // screen stays hidden. It is shown only on the first death.
        deathScreen.SetActive(false);
        Play("300");
        Assert.True(health.cHealth < 0);
        Assert.False(deathScreen.activeSelf);
    }

    [Fact]
    public void TouchingThePortalMovesThePlayerToItsTarget()
    {
        // Walking left for 250 frames reaches the portal, and the player ends at z=-8 without
        // passing x=-9.
        Play("250 Horizontal=-1");
        Vector3 position = Get<Rigidbody>("Player").position;
        Assert.Equal(-8, position.z, 2);
        Assert.True(position.x > -9);
    }

    [Fact]
    public void LookingAtMikuPicksItUpWithEAndEPutsItDownAhead()
    {
        GameObject miku = Engine.Find("Miku");
        Play("Mouse X=-4.5\n60\nE\n10");
        Near(new Vector3(0, -9, 0), miku.transform.position);
        Assert.False(Get<SkinnedMeshRenderer>("Mesh").enabled);
        Assert.True(Engine.Find("PickUpIndicator").activeSelf);

        Play("E\n60");
        // Facing yaw -45, the player's forward is (-0.707, 0, 0.707). Two units ahead at height 1
        // gives (-1.41, 1, 1.41).
        Near(new Vector3(-1.41f, 1, 1.41f), miku.transform.position);
        Assert.True(Get<SkinnedMeshRenderer>("Mesh").enabled);
        Assert.False(Engine.Find("PickUpIndicator").activeSelf);
    }

    [Fact]
    public void SpawnedVirusClosesInOnThePlayerAndBites()
    {
        GameObject virus = Spawn(new Vector3(6, 1.5f, 6));
        Play("400");
        Assert.True(Vector3.Distance(virus.transform.position, Get<Rigidbody>("Player").position) < 2);
        Assert.Equal(90, Get<HealthPlayer>("Player").cHealth);
    }

    [Fact]
    public void SpawnedVirusesGetSpeedsFromOneToTwelveAndAccelerationsFromOneToSix()
    {
        // A 0.1 second cooldown makes the spawner produce several viruses during the walk. Each
        // printed speed and acceleration is checked against its range.
        Get<SpawnPrefab>("Spawner").cooldown = 0.1f;
        Play("60\n130 Horizontal=1\n100");
        MatchCollection stats = Regex.Matches(Engine.Print(), @", speed=([\d.]+), acceleration=([\d.]+)");
        Assert.True(stats.Count >= 3);
        foreach (Match match in stats)
        {
            Assert.InRange(Number(match.Groups[1]), 1, 12);
            Assert.InRange(Number(match.Groups[2]), 1, 6);
        }
    }

    [Fact]
    public void SpawnerPlacesAVirusOnTopOfItsBoxEachCooldownOnlyWhileThePlayerIsInRange()
    {
        Play("400");
        Assert.Equal(0, Count("Virus(Clone)"));
        Play("130 Horizontal=1\n230");
        Assert.Equal(0, Count("Virus(Clone)"));
        Play("20");
        Assert.Equal(1, Count("Virus(Clone)"));
        Match at = Regex.Match(Engine.Print(), @"spawnPosition=\(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
        Assert.InRange(Number(at.Groups[1]), 9, 15);
        // The height is compared as text, so it must print as exactly 1.50.
        Assert.Equal("1.50", at.Groups[2].Value);
        Assert.InRange(Number(at.Groups[3]), -3, 3);
    }

    [Fact]
    public void SpeakerPlaysWithinFifteenUnitsAndStopsOutside()
    {
        AudioSource speaker = Get<AudioSource>("Speaker");
        Play("60");
        Assert.False(speaker.isPlaying);
        Play("250 Horizontal=-1");
        Assert.True(speaker.isPlaying);
        Play("150 Vertical=1");
        Assert.False(speaker.isPlaying);
    }

    [Fact]
    public void JukeboxPlaysAPlaylistClipInRangeAndLogsAMissingFolder()
    {
        AudioSource jukebox = Get<AudioSource>("Jukebox");
        Play("1");
        Assert.True(jukebox.isPlaying);
        Assert.Contains(jukebox.clip.name, new[] { "Silence 1", "Silence 2" });
        Play("150 Vertical=-1");
        Assert.False(jukebox.isPlaying);

        // The scene is rebuilt so the folder name is changed before the jukebox's first frame. The
        // error is then logged in frame 1, and nothing plays.
        Scene.Build();
        Get<PlayPlaylistInRange>("Jukebox").folderName = "Missing";
        Assert.Contains("[frame 1] error: No audio clips found in the folder Missing!", Play("1"));
        Assert.False(Get<AudioSource>("Jukebox").isPlaying);
    }
}
