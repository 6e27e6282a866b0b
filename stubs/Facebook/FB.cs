// Stand-in for the Facebook SDK (a sign-in service): init and every login succeed, granting the
// permissions asked for; an app request goes to the stand-in's own friends that are not excluded.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        POST,
        DELETE
    }

    public static class FB
    {
        private static readonly string[] friendIds = { "100001", "100002" };
        private static int postCount;

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        /// <summary>
        /// Never calls onHideUnity and ignores authResponse; onInitComplete runs at once with no
        /// null check, though the SDK lets it be null.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            IsInitialized = true;
            onInitComplete();
        }

        /// <summary>
        /// Only prints here; the SDK sends an app activation event.
        /// </summary>
        public static void ActivateApp()
        {
            Debug.Log("[Facebook] app activated");
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            LogIn(permissions, callback);
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
        {
            Debug.Log("[Facebook] " + method + " " + query + " " + string.Join(" ", formData.data.Select(f => f.Key + ":" + f.Value.Length + "B")));
            callback(new FacebookResult(new Dictionary<string, object> { { "id", "post_" + ++postCount } }));
        }

        public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            // No dialog appears here: to, filters, maxRecipients, data and title are ignored, and
            // a null callback throws.
            string[] recipients = friendIds.Where(id => excludeIds == null || !excludeIds.Contains(id)).ToArray();
            Dictionary<string, object> result = new Dictionary<string, object>();
            if (recipients.Length == 0)
            {
                result["cancelled"] = true;
            }
            else
            {
                result["to"] = string.Join(",", recipients);
            }
            callback(new FacebookResult(result));
        }

        internal static void Reset()
        {
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            List<string> granted = permissions.ToList();
            if (IsLoggedIn)
            {
                granted = AccessToken.CurrentAccessToken.Permissions.Union(granted).ToList();
            }
            AccessToken.CurrentAccessToken = new AccessToken("stand_in_user", granted);
            callback(new FacebookResult(new Dictionary<string, object> { { "user_id", "stand_in_user" }, { "granted_permissions", string.Join(",", granted) } }));
        }
    }
}
