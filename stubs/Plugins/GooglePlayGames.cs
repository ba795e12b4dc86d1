// Stand-in for the parts of the Google Play Games plug-in the game uses. No sign-in service is reached: sign-in answers
// "not signed in" and a score report fails while not signed in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class User : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback)
            {
                Debug.Log("Play Games sign-in: not signed in");
                callback(authenticated);
            }
        }

        readonly User user = new User();
        /// <summary>
        /// Instance stays null here until Activate runs, whereas the plug-in's own getter builds a
        /// default instance on first use.
        /// </summary>
        public static PlayGamesPlatform Instance { get; private set; }

        public static PlayGamesPlatform Activate()
        {
            if (Instance == null) Instance = new PlayGamesPlatform();
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return user; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Play Games score " + score + " for " + board + (user.authenticated ? "" : ": not signed in"));
            if (callback != null) callback(user.authenticated);
        }

        public void SignOut() { user.authenticated = false; }
    }
}

namespace GooglePlayGames.BasicApi
{
    public interface AppStateClient { }
    public interface OnStateLoadedListener { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal static class NamespacePlaceholder { }
}

namespace GooglePlayGames.Native.PInvoke
{
    internal static class NamespacePlaceholder { }
}

namespace GooglePlayGames.OurUtils
{
    public static class Misc
    {
        public static T CheckNotNull<T>(T value)
        {
            if (value == null) throw new ArgumentNullException();
            return value;
        }
    }
}
