/*
 * Picks the games client the plugin uses, testing only whether the code is running inside the
 * Unity editor: the editor gets a DummyClient and every other run gets the Android client. The
 * same file also holds the plugin's fixed version constants.
 */
using System;
using UnityEngine;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// Factory object for creating appropriate IPlatformGamesClient for the
    /// development environment.
    ///
    /// @cond DEVELOPER_DOCS
    /// Call <see cref="GetPlatformPlayGamesClient"/> which returns the correct
    /// IPlatformGamesClient object.
    /// @endcond
    /// </summary>
    internal class PlayGamesClientFactory
    {
        /// <summary>
        /// Builds a new client object on every call, so callers that need one shared client must
        /// keep the first result themselves.
        /// </summary>
        internal static IPlayGamesClient GetPlatformPlayGamesClient()
        {
            if (Application.isEditor)
            {
                return new DummyClient();
            }
            else
            {
                // Every player build takes this branch, whatever its target platform, because
                // Application.isEditor is the only test made.
                return new Android.AndroidClient();
            }
        }
    }
}

namespace GooglePlayGames
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Holds the plugin version information.
    /// </summary>
    public class PluginVersion
    {
        /// <summary>
        /// The version integer.
        /// </summary>
        public const int VersionInt = 2306;

        /// <summary>
        /// The version string.
        /// </summary>
        public const string VersionString = "0.9.02";

        /// <summary>
        /// The minimum version code of the GMS Core to work properly.
        /// </summary>
        /// <remarks>
        /// This value should match the version number as shown in Android Version column in:
        /// http://developer.android.com/google/play-services/setup.html. The three digits are
        /// used concatenated to the actual versionCode. The new versionCode should respect the
        /// format: Mmmppp XYZ, where Mmm is the three digit version shown in Android Version
        /// column, ppp is the platform-tools version used to compile the library and XYZ is for
        /// easy adding of new versions without any production code change.
        ///
        /// Eg: for the ugly version code 004452037 the version name is 4.4.52, we check that the
        /// installed GMS Core is at least the 4.4.52 version (that was released with the 37
        /// platform-tools) and we're not expecting a googleplay update with a new version code.
        /// </remarks>
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
