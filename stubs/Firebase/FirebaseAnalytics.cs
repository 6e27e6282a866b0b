// Stand-in for the Firebase Analytics service: each call prints the event, its parameters, the user id or property.
using System;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventPostScore = "post_score";
        public const string EventJoinGroup = "join_group";
        public const string EventLevelUp = "level_up";
        public const string ParameterScore = "score";
        public const string ParameterGroupId = "group_id";
        public const string ParameterLevel = "level";
        public const string ParameterCharacter = "character";

        /// <summary>
        /// Event and parameter names are not checked here, while Firebase refuses names that break
        /// its naming rules.
        /// </summary>
        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("[Analytics] event " + name + " " + string.Join<Parameter>(" ", parameters));
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, long parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, string parameterName, double parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void SetCurrentScreen(string screenName, string screenClass)
        {
            Debug.Log("[Analytics] screen " + screenName + " " + screenClass);
        }

        public static void SetUserId(string userId)
        {
            Debug.Log("[Analytics] user id " + userId);
        }

        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("[Analytics] user property " + name + "=" + property);
        }

        /// <summary>
        /// Only prints here; later events still print, while Firebase stops collecting once
        /// disabled.
        /// </summary>
        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Debug.Log("[Analytics] collection " + (enabled ? "enabled" : "disabled"));
        }
    }
}
