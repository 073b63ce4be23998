// Stand-in for the Stan's Assets Android share intent (AndroidSocialGate); no device here, a share is reported through EngineHost.
using UnityEngine;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string facebookHashtag)
    {
        EngineHost.Print("share", caption + ": " + message + (null != texture ? " (with screenshot)" : ""));
    }
}
