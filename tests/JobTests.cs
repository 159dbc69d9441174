using System;
using UnityEngine;
using Xunit;

// The engine is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    [Fact]
    public void J1_CameraFitsTheTargetAndBarsANarrowWindow()
    {
        Host.levels = new Action[] { () => new GameObject("camera").AddComponent<Camera>().gameObject.AddComponent<CameraSetup>() };
        Screen.width = 1280;
        Screen.height = 720;
        Host.Load(0);
        CameraSetup setup = Camera.main.GetComponent<CameraSetup>();
        Assert.Equal(3.6f, Camera.main.orthographicSize, 4);
        Assert.Equal(12.8f, setup.GetScreenSizeInUnits().x, 3);
        Assert.Equal(7.2f, setup.GetScreenSizeInUnits().y, 3);
        Assert.True(setup.IsInGameView(new Vector2(640, 10)));

        Screen.width = 1024;
        Screen.height = 768;
        Host.Load(0);
        setup = Camera.main.GetComponent<CameraSetup>();
        Assert.Equal(4.8f, Camera.main.orthographicSize, 4);
        Assert.Equal(1280f, setup.GetScreenSize().x, 2);
        Assert.Equal(12.8f, setup.GetScreenSizeInUnits().x, 3);
        Assert.Equal(9.6f, setup.GetScreenSizeInUnits().y, 3);
        Assert.False(setup.IsInGameView(new Vector2(512, 50)));
        Assert.True(setup.IsInGameView(new Vector2(512, 384)));
        Assert.False(setup.IsInGameView(new Vector2(512, 700)));
    }
}
