// Stand-in for the Google Play Games plugin (namespace GooglePlayGames and the namespaces the
// plugin files in src/ name): no network; sign-in signs the local player in on a later frame
// (or fails by a test switch), reported achievements are kept as unlocked and the achievements
// screen prints them. The types src/ names but never calls are empty declarations.
using System;
using System.Collections.Generic;
using Stubs;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        // Test switch.
        public static bool signInFails;

        static PlayGamesPlatform instance;

        bool authenticated;
        readonly List<string> unlocked = new List<string>();

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        /// <summary>
        /// The configuration is ignored in this stub, while the plugin keeps it to set up its
        /// client.
        /// </summary>
        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
            {
                instance = new PlayGamesPlatform();
            }
        }

        /// <summary>
        /// In this stub this only returns the shared instance, while the plugin's Activate also
        /// makes it Social.Active, so calls through Social don't reach it here.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public bool IsAuthenticated()
        {
            return authenticated;
        }

        public void Authenticate(Action<bool> callback)
        {
            bool success = !signInFails;
            LaterFrames.Run(() =>
            {
                authenticated = success;
                UnityEngine.Debug.Log(success ? "Play Games: signed in" : "Play Games: sign-in failed");
                callback(success);
            });
        }

        public void ReportProgress(string achievementId, double progress, Action<bool> callback)
        {
            LaterFrames.Run(() =>
            {
                bool ok = authenticated;
                // Progress below 100 changes nothing here, while the service treats 0 as a reveal
                // and partial values as incremental steps.
                if (ok && progress >= 100 && !unlocked.Contains(achievementId))
                {
                    unlocked.Add(achievementId);
                    UnityEngine.Debug.Log("Play Games: achievement unlocked " + achievementId);
                }
                callback(ok);
            });
        }

        public void ShowAchievementsUI()
        {
            UnityEngine.Debug.Log("Play Games achievements: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
        }
    }

    public class PlayGamesUserProfile
    {
        protected PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
        {
        }
    }

    public interface TokenClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }

    public enum CommonStatusCodes
    {
    }

    public enum ResponseStatus
    {
    }

    public class PlayerStats
    {
    }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }

    public class TurnBasedMatch
    {
    }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}

namespace GooglePlayGames.OurUtils
{
    public static class Misc
    {
    }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R>
    {
    }

    public class GoogleApiClient
    {
    }

    public class Status
    {
    }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats
    {
    }

    public class Stats_LoadPlayerStatsResultObject
    {
    }
}
