// Placeholder: the builders come with their issue.
using UnityEngine;
using StandIn;

public static class TreasurePotScenes
{
    public static void Register()
    {
        Engine.RegisterScene("TPotEasy", () => Build.Button("home", Build.Canvas("TPotEasy"), "Home", -300, 580, 100, 80).gameObject.AddComponent<GoToHome>());
        Engine.RegisterScene("TpotHard", () => Build.Button("home", Build.Canvas("TpotHard"), "Home", -300, 580, 100, 80).gameObject.AddComponent<GoToHome>());
    }
}
