// Stand-in for the SocialConnector plug-in: what would be handed to the device's share sheet is written to the log.
using UnityEngine;

public static class SocialConnector
{
    public static void Share(string text, string url, string textureUrl)
    {
        Debug.Log("Share text: " + text.Replace("\n", "\\n") + " | url: " + url + " | image: " + textureUrl);
    }
}
