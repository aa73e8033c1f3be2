// Registers the builders of every scene and prefab beyond Home's.
using UnityEngine;
using StandIn;

public static class GameScenes
{
    public static void Register()
    {
        AccountPrefabs.Register();
        TreasurePotScenes.Register();
        FruitDropScene.Register();
        BallPuzzleScene.Register();
        CallenderPrefab.Register();
    }
}
