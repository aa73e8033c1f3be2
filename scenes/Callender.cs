// Placeholder: the builders come with their issue.
using UnityEngine;
using StandIn;

public static class CallenderPrefab
{
    public static void Register()
    {
    }
}
