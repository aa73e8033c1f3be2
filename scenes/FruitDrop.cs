// Placeholder: the builders come with their issue.
using UnityEngine;
using StandIn;

public static class FruitDropScene
{
    public static void Register()
    {
        Engine.RegisterScene("FruitDrop", () => Build.Button("home", Build.Canvas("FruitDrop"), "Home", -300, 580, 100, 80).gameObject.AddComponent<GoToHome>());
    }
}
