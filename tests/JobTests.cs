using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays an input script through the example's scene and checks what the job shows.</summary>
public class JobTests
{
    public JobTests()
    {
        Scene.Build();
    }

    /// <summary>Plays the script on the built scene; returns the log lines and the printed scene.</summary>
    static string Play(string script)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Scene.Play(script, output);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();

    [Fact]
    public void MouseLookTurnsTheCameraWithPitchClampedAndFollowsThePlayer()
    {
        Play("Mouse X=4.5, Mouse Y=20\n2");
        Transform camera = Engine.Find("Main Camera").transform;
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
        Assert.Contains("currentFireMode=Auto", Play("Y"));
        Assert.Equal(FireMode.Auto, firingMode.GetFireMode());
        Assert.Contains("currentFireMode=Burst", Play("1\nY"));
        Assert.Contains("currentFireMode=Semi", Play("1\nY"));
        Assert.Equal(FireMode.Semi, firingMode.GetFireMode());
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
}
