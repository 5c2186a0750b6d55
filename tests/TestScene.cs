using System;
using UnityEngine;

/// <summary>Loads a scene built by the test, as the host loads its scenes.</summary>
public static class TestScene
{
    public static void Load(Action build)
    {
        Engine.Reset();
        Engine.RegisterScene("Test", build);
        Engine.LoadSceneNow("Test");
    }
}
