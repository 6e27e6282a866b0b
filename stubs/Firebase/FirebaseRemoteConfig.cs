// Stand-in for the Firebase Remote Config service: it keeps the defaults it is given; a fetch
// succeeds with nothing new, so activating keeps the defaults.
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public enum LastFetchStatus
    {
        Success,
        Failure,
        Pending
    }

    public enum FetchFailureReason
    {
        Invalid,
        Throttled,
        Error
    }

    public class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        public FetchFailureReason LastFetchFailureReason { get; internal set; }
        public System.DateTime ThrottledEndTime { get; internal set; }
    }

    public static class FirebaseRemoteConfig
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static ConfigInfo Info { get; private set; } = new ConfigInfo();

        public static void SetDefaults(IDictionary<string, object> defaults)
        {
            foreach (KeyValuePair<string, object> pair in defaults)
            {
                values[pair.Key] = pair.Value;
            }
            Debug.Log("[RemoteConfig] defaults " + string.Join(" ", defaults.Keys));
        }

        /// <summary>
        /// Never reaches a server, so Info never reports Failure or Throttled.
        /// </summary>
        public static Task FetchAsync()
        {
            Info = new ConfigInfo { LastFetchStatus = LastFetchStatus.Success };
            return Task.CompletedTask;
        }

        /// <summary>
        /// Always true here; Firebase returns false when there is no newly fetched config to
        /// activate.
        /// </summary>
        public static bool ActivateFetched()
        {
            Debug.Log("[RemoteConfig] activated " + values.Count + " values");
            return true;
        }
    }
}
