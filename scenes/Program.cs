// The start: registers the scene and prefab builders, makes the objects that live through scene
// loads, loads Home and hands over to the console that stands in for the player's screen and taps.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using StandIn;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main(string[] args)
    {
        Start();
        GameConsole.Run(Console.In);
    }

    public static void Start()
    {
        HomeScene.Register();
        GameScenes.Register();
        Engine.Build(() =>
        {
            new GameObject("ConnectionChecker", typeof(ConnectionChecker));
            new GameObject("ADM", typeof(ADM));
            new GameObject("FBLogin", typeof(FBLogin));
            Object.DontDestroyOnLoad(new GameObject("DEBUGS", typeof(DEBUGS)));
        });
        SceneManager.LoadScene("Home");
        Engine.Frame();
    }
}
