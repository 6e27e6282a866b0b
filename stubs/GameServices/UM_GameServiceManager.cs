// Stand-in for the Ultimate Mobile game services (a sign-in service): connecting always succeeds
// and achievements are kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UM_ConnectionState
{
    UNKNOWN,
    CONNECTING,
    CONNECTED,
    DICONNECTED
}

public class UM_GameServiceManager
{
    private static UM_GameServiceManager instance;
    private readonly Dictionary<string, float> achievements = new Dictionary<string, float>();

    public static event Action OnPlayerConnected;
    public static event Action OnPlayerDisconnected;

    public static UM_GameServiceManager Instance
    {
        get { return instance ?? (instance = new UM_GameServiceManager()); }
    }

    public UM_ConnectionState ConnectionSate { get; private set; }

    public void Connect()
    {
        ConnectionSate = UM_ConnectionState.CONNECTED;
        Debug.Log("[GameServices] connected");
        OnPlayerConnected?.Invoke();
    }

    public void Disconnect()
    {
        ConnectionSate = UM_ConnectionState.DICONNECTED;
        Debug.Log("[GameServices] disconnected");
        OnPlayerDisconnected?.Invoke();
    }

    /// <summary>
    /// Prints each stored achievement's progress instead of opening the platform's achievements
    /// screen.
    /// </summary>
    public void ShowAchievementsUI()
    {
        foreach (KeyValuePair<string, float> achievement in achievements)
        {
            Debug.Log("[GameServices] " + achievement.Key + " " + achievement.Value + "%");
        }
    }

    public void UnlockAchievement(string id)
    {
        achievements[id] = 100;
    }

    public void IncrementAchievement(string id, float progress)
    {
        achievements.TryGetValue(id, out float current);
        achievements[id] = Math.Min(100, current + progress);
    }

    public void ResetAchievements()
    {
        achievements.Clear();
    }

    internal static void Reset()
    {
        instance = null;
        OnPlayerConnected = null;
        OnPlayerDisconnected = null;
    }
}
