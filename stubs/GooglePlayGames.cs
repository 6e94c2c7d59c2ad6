// Stand-in for the Google Play Games plugin (GooglePlayGames), a sign-in service: signing in succeeds at once,
// and while signed in the achievements' progress is kept here by id and logged. The plugin types that
// src/GooglePlayGames names are declared without members.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        bool signedIn;

        public static void Activate()
        {
            Social.Active = Instance;
        }

        public ILocalUser localUser { get { return this; } }

        /// <summary>
        /// Here, signing in succeeds at once with no prompt or network and always reports true. The
        /// real plugin signs in asynchronously and can fail or be cancelled.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(true);
        }

        public bool IsAuthenticated()
        {
            return signedIn;
        }

        public void SignOut()
        {
            signedIn = false;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (signedIn)
            {
                this.progress[achievementID] = progress;
                Debug.Log("Achievement " + achievementID + ": " + progress + "%");
            }
            callback(signedIn);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (signedIn)
            {
                double done;
                progress.TryGetValue(achievementID, out done);
                progress[achievementID] = done + steps;
                Debug.Log("Achievement " + achievementID + ": " + (done + steps) + " steps");
            }
            callback(signedIn);
        }
    }

    public class TokenClient
    {
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
    }

    public class PlayerStats
    {
    }

    public class PlayGamesClientConfiguration
    {
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation
    {
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration
    {
    }
}
