using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game's scenes as the example sets them up, one test at a time: the engine stand-in's world is static.</summary>
public abstract class Play
{
    protected Play()
    {
        VALORES.boton = 0;
        Engine.MoveMouse(0, 0);
        Engine.FrameTime = Engine.Step;
        Scenes.Register();
    }

    protected static void Start(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    protected static void Press(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Frame();
    }

    protected static void Click(float x, float y)
    {
        Engine.MoveMouse(x, y);
        Engine.Click();
        Engine.Frame();
    }

    protected static GameObject Find(string name) => Engine.Objects.First(g => g.name == name);

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.001f) =>
        Assert.True(Math.Abs(expected.x - actual.x) < tolerance && Math.Abs(expected.y - actual.y) < tolerance && Math.Abs(expected.z - actual.z) < tolerance,
            $"expected {expected}, got {actual}");

    /// <summary>An angle in degrees, taken into -180..180.</summary>
    protected static float Signed(float degrees) => (degrees % 360 + 540) % 360 - 180;
}
