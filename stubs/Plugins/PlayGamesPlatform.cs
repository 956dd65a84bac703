// Stand-in for the Google Play Games sign-in plug-in (GooglePlayGames.PlayGamesPlatform): a sign-in
// service is not rebuilt; activating it signs nobody in (Social.localUser stays signed out).
using UnityEngine;

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        public static void Activate() => Debug.Log("Play Games: activated, nobody signed in");
    }
}
