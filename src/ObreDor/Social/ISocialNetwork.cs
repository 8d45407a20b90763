/*
 * Contract for a social network client with Init, Login and LogOut calls. Events signal
 * initialization, login and logout, and properties report the current state. Player and friend
 * queries, group checks, wall posts and raw method calls return nothing directly; they report
 * through callbacks, most of them wrapped in Result.
 */
using System;
using System.Collections.Generic;

namespace ObreDor.Social
{
    public interface ISocialNetwork
    {
        event Action<ISocialNetwork> Initialized;
        event Action<ISocialNetwork> LoggedIn;
        event Action<ISocialNetwork> LoggedOut;

        void Login();
        void Init();
        void LogOut();

        void GetMe(Action<Result<SocialPlayer>> callback, bool force = false);
        void GetFriendsInGame(Action<Result<List<SocialPlayer>>> callback, bool force = false);
        void GetFriendsNotInGame(Action<Result<List<SocialPlayer>>> callback, bool force = false);
        void InviteFriend(SocialPlayer player, Action<bool> callback);

        bool IsLoggedIn { get; }
        bool IsInitialized { get; }

        /// <summary>
        /// Offline lookups return a SocialPlayer directly instead of through a callback.
        /// </summary>
        SocialPlayer GetOfflineUser(string id);
        SocialPlayer GetOfflineMe { get; }

        void JoinGroup(string groupName);
        void IsGroupJoined(string id, Action<Result<bool>> callback);
        void PostToWall(byte[] image, string text, Action<Result<bool>> callback);
        void CallMethod(string query, Action<Result<string>> callback);
    }

    /// <summary>
    /// Identifies a network: FB is 0 and VK is 1.
    /// </summary>
    public enum SocialNetworkEnum
    {
        FB = 0,
        VK = 1
    }
}
