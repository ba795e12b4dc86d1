namespace GooglePlayGames {
    /// <summary>
    /// VersionKeyU5 and VersionKey hold the same value, which is VersionString written without its
    /// dots.
    /// </summary>
    public class PluginVersion {
        /// <summary>
        /// The string the C++ plugin uses to identify the plugin.
        /// </summary>
        public const string VersionKeyCPP = "00911";

        /// <summary>
        /// The string Unity uses to indentify the plugin.
        /// </summary>
        public const string VersionKeyU5 = "00915";

        /// <summary>
        /// The int version of the plugin.
        /// </summary>
        public const int VersionInt = 2325;

        /// <summary>
        /// The string version of the plugin.
        /// </summary>
        public const string VersionString = "0.9.15";

        /// <summary>
        /// The string Android uses to identify the plugin.  This gets
        /// logged to the logcat when authenticating, which can
        /// help with debugging.
        /// </summary>
        public const string VersionKey = "00915";

        /// <summary>
        /// The minimum required version of the gms core.
        /// This embedded version of gms core will be compiled against.
        /// </summary>
        public const int MinGmsCoreVersionCode = 0;
    }
}
