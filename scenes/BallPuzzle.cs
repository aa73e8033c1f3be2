// Placeholder: the builders come with their issue.
using UnityEngine;
using StandIn;

public static class BallPuzzleScene
{
    public static void Register()
    {
        Engine.RegisterScene("BallPuzzle", () => Build.Button("home", Build.Canvas("BallPuzzle"), "Home", -300, 580, 100, 80).gameObject.AddComponent<GoToHome>());
    }
}
