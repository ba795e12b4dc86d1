using UnityEngine;
using System;

namespace Cross
{
    /// <summary>
    /// Makes the web service's requests and runs them on an object kept across scene loads.
    /// </summary>
    public class JsonManager : SingletonDontDestroy<JsonManager>
    {
        /// <summary>
        /// The setting that points every request at another server: its scheme, host and port replace the request's,
        /// the path stays.
        /// </summary>
        public const string ServerSetting = "GAME_SERVER";

        public static string ServerUrl(string url)
        {
            string server = Environment.GetEnvironmentVariable(ServerSetting);
            if (string.IsNullOrEmpty(server)) return url;
            return server.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        public static JsonManager Runner
        {
            get
            {
                if (Instance == null) new GameObject("JsonManager").AddComponent<JsonManager>();
                return Instance;
            }
        }

        public static JsonOperation Create(string url, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params object[] pairs)
        {
            return new JsonOperation(url, success, failure, @finally, pairs);
        }

        public static JsonOperation Create(string url, Action<JsonOperation> success, params object[] pairs)
        {
            return new JsonOperation(url, success, null, null, pairs);
        }
    }
}
