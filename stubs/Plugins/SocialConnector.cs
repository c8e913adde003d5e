// Stand-in for the SocialConnector plug-in, which opens the phone's share sheet.
// There is no share sheet here: what would be shared is logged and kept for a caller to read.
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static string LastText { get; private set; }
        public static string LastUrl { get; private set; }
        public static string LastImagePath { get; private set; }

        public static void Share(string text, string url, string textureUrl)
        {
            LastText = text;
            LastUrl = url;
            LastImagePath = textureUrl;
            Debug.Log("Share: " + text + " " + url + " " + textureUrl);
        }
    }
}
