using System;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the example's scenes and drives the stand-in engine as the example does.
public static class Host
{
    public static readonly string AdService = StandIn.AdService.Start();

    static Host()
    {
        Scenes.Register(AdService);
    }

    // A new start, with no saved preferences, the ad service's own data and the scene loaded.
    public static void Load(string scene)
    {
        Environment.SetEnvironmentVariable("ADSERVICE_DATA", null);
        Engine.Reset();
        Engine.Load(scene);
    }

    public static GameObject Find(string name)
    {
        return Engine.Find(name);
    }

    public static T Get<T>(string name)
    {
        return Engine.Find(name).GetComponent<T>();
    }

    public static void Press(string name)
    {
        Engine.Find(name).SendMessage("OnPress", true);
    }

    public static void Release(string name)
    {
        Engine.Find(name).SendMessage("OnPress", false);
    }

    // A touch on an NGUI object or a tk2dButton: press, release, click.
    public static void Tap(string name)
    {
        GameObject go = Engine.Find(name);
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
        go.SendMessage("OnClick");
    }

    public static void Put(string name, float x, float y)
    {
        Engine.Find(name).transform.position = new Vector3(x, y);
    }
}
