// Placeholder: the builders come with their issue.
using UnityEngine;
using StandIn;

public static class AccountPrefabs
{
    public static void Register()
    {
    }
}
