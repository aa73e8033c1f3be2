// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in and the Graph "/me" query,
// answered for the user named by the environment variables FB_USER_ID and FB_FIRST_NAME.
// With either unset, a login is cancelled.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<in T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { }

    class Result : ILoginResult, IGraphResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        public string RawResult { get; set; } = string.Empty;
    }

    public static class FB
    {
        static string userId, firstName;

        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// onHideUnity is never called.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// The permissions are ignored and no dialog is shown; success depends only on the two
        /// environment variables, and the access token is a fixed text.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null,
                                                    FacebookDelegate<ILoginResult> callback = null)
        {
            userId = Environment.GetEnvironmentVariable("FB_USER_ID");
            firstName = Environment.GetEnvironmentVariable("FB_FIRST_NAME");
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(firstName))
            {
                userId = firstName = null;
                callback?.Invoke(new Result { Cancelled = true });
                return;
            }
            callback?.Invoke(new Result { RawResult = Json("user_id", userId, "access_token", "stand-in") });
        }

        /// <summary>Answers "/me..." with the signed-in user's first_name and id; anything else fails.</summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
        {
            Result r = userId == null ? new Result { Error = "not logged in" }
                     : query != null && query.StartsWith("/me") ? new Result { RawResult = Json("first_name", firstName, "id", userId) }
                     : new Result { Error = "unsupported query " + query };
            callback?.Invoke(r);
        }

        static string Json(string k1, string v1, string k2, string v2) =>
            JsonSerializer.Serialize(new Dictionary<string, string> { [k1] = v1, [k2] = v2 });
    }
}
