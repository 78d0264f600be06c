// Stand-in for the Facebook Unity SDK (Facebook.Unity): initialises on a later frame, nobody is logged in, so a share completes without a post id.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    /// <summary>What every SDK answer carries.</summary>
    public interface IResult
    {
        string Error { get; }

        bool Cancelled { get; }
    }

    /// <summary>Answer of a login.</summary>
    public interface ILoginResult : IResult
    {
    }

    /// <summary>Answer of a share.</summary>
    public interface IShareResult : IResult
    {
        string PostId { get; }
    }

    /// <summary>The signed-in user's token (there is none in the stand-in).</summary>
    public class AccessToken
    {
        /// <summary>Null: nobody is logged in.</summary>
        public static AccessToken CurrentAccessToken { get; private set; }

        public string UserId { get; private set; }

        public IEnumerable<string> Permissions { get; private set; }
    }

    internal class ShareResult : IShareResult
    {
        public string Error { get; set; }

        public bool Cancelled { get; set; }

        public string PostId { get; set; }
    }

    /// <summary>The SDK entry points the game calls.</summary>
    public static class FB
    {
        /// <summary>True once the init callback has been called.</summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>Always false: nobody signs in.</summary>
        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        /// <summary>Initialises on the next frame, then calls onInitComplete.</summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            Debug.Log("[Facebook stand-in] Init");
            StandInScheduler.Later(1, () =>
            {
                IsInitialized = true;
                if (onInitComplete != null)
                {
                    onInitComplete();
                }
            });
        }

        /// <summary>Logs the app activation.</summary>
        public static void ActivateApp()
        {
            Debug.Log("[Facebook stand-in] ActivateApp");
        }

        /// <summary>
        /// Shares a link; on the next frame the callback gets a completed result without a post id, as the share
        /// dialog answers when nobody is logged in (no publish permission).
        /// </summary>
        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "",
            Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("[Facebook stand-in] ShareLink " + contentURL);
            StandInScheduler.Later(1, () =>
            {
                if (callback != null)
                {
                    callback(new ShareResult());
                }
            });
        }
    }
}
