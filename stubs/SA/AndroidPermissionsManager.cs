// Stand-in for the Stan's Assets Android runtime permissions; no device here, asking grants at once and is reported through EngineHost.
using System.Collections.Generic;
using UnityEngine;

public static class AndroidPermissionsManager
{
    static readonly HashSet<string> ms_granted = new HashSet<string>();

    public static bool IsPermissionGranted(string permission)
    {
        return ms_granted.Contains(permission);
    }

    // The player is asked and allows it.
    public static void RequestPermission(string permission)
    {
        EngineHost.Print("permission", permission + " asked: allowed");
        ms_granted.Add(permission);
    }
}
