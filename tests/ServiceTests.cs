/*
 * Tests the analytics, remote config, Facebook, invite, game service and language services by
 * starting a game session with Play, sending commands through Do and checking the text it collects
 * in Output. Each test opens its own session in a using block so that it is disposed when the test
 * ends. PlayerPrefs, environment variables and static service singletons are read and written
 * directly where the session's output is not enough.
 */
using System;
using System.Reflection;
using Facebook.Unity;
using PlayerData;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ServiceTests
{
    [Fact]
    public void AnalyticsStartsWithTheDeviceAndLogsTheGamesCalls()
    {
        using Play play = new Play(1);
        Assert.Contains("[Analytics] collection enabled", play.Output);
        Assert.Contains("[Analytics] user property System=Android", play.Output);
        // Before the game sets any id, the user id logged at startup is the device's unique
        // identifier; the explicit id below replaces it.
        Assert.Contains("[Analytics] user id " + SystemInfo.deviceUniqueIdentifier, play.Output);
        Assert.True(Object.FindObjectOfType<DataLoadingTracker>().IsDataLoaded);

        AnalyticsClient.Instance.setAnalyticValue("TestInt", "paramInt1", 222);
        AnalyticsClient.Instance.analyticsSetCurrentScreen("menu", "MenuScreen");
        AnalyticsClient.Instance.analyticsSetUserId("player_7");
        AnalyticsClient.Instance.analyticsSetUserProperty("tier", "gold");
        Assert.Contains("[Analytics] event TestInt paramInt1=222", play.Output);
        Assert.Contains("[Analytics] screen menu MenuScreen", play.Output);
        Assert.Contains("[Analytics] user id player_7", play.Output);
        Assert.Contains("[Analytics] user property tier=gold", play.Output);

        for (int i = 0; i < 10; i++)
        {
            // Each entry is the index plus 2000 characters, so ten entries add up to about 20010
            // characters, more than the upper bound checked below.
            AnalyticsClient.Instance.DebugLog(i + new string('x', 2000));
        }
        // The private field is read through reflection because the test needs to see the retained
        // log directly.
        string log = (string)typeof(AnalyticsClient).GetField("logText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AnalyticsClient.Instance);
        // Starting with "2x" means entries 0 and 1 were dropped from the front, while the eight
        // newer entries, about 16008 characters, keep the length inside this range.
        Assert.InRange(log.Length, 14000, 16382);
        Assert.StartsWith("2x", log);
    }

    [Fact]
    public void RemoteConfigDefaultsComeFromTheBundledLevelsThenAreFetched()
    {
        using Play play = new Play(1);
        // The keys are expected in exactly this order: each map's config, then its waves, then the
        // treasure key.
        Assert.Contains("[RemoteConfig] defaults map_0_config map_0_wave_1 map_1_config map_1_wave_1 map_1_wave_2 map_1_wave_3 map_2_config map_2_wave_1 map_2_wave_2 map_2_wave_3 treasure_gold_config", play.Output);
        Assert.Contains("Fetch completed successfully!", play.Output);
        Assert.Contains("Remote data loaded and ready.", play.Output);
    }

    [Fact]
    public void FacebookSharesAScreenshotAfterBothLogins()
    {
        using Play play = new Play(1);
        play.Do("share");
        Assert.Contains("publish_actions", AccessToken.CurrentAccessToken.Permissions);
        Assert.Contains("[Facebook] POST me/photos image:", play.Output);
        Assert.Contains("fb Success Response : {\"id\":\"post_1\"}", play.Output);
        Assert.Contains(play.Messages, m => m.Type == DuumMessageType.OnShareCompleted);
        play.Do("logout");
        Assert.False(FB.IsLoggedIn);
    }

    [Fact]
    public void InvitesSkipFriendsAlreadyAskedUntilThreeAreSent()
    {
        using Play play = new Play(1);
        play.Do("invite");
        // The selected friend ids are stored as one string joined with '@'.
        Assert.Equal("100001@100002", PlayerPrefs.GetString("strIdSelected"));
        play.Do("invite");
        // Both friends have already been asked, so the second invite sends nothing and the stored
        // list stays the same.
        Assert.Contains("False --------------- 0", play.Output);
        Assert.Equal("100001@100002", PlayerPrefs.GetString("strIdSelected"));
        // Leaving only one id recorded lets the next invite go ahead; once the request finishes,
        // the list is cleared.
        PlayerPrefs.SetString("strIdSelected", "100000");
        play.Do("invite");
        Assert.Contains("Finish Send Request", play.Output);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("strIdSelected"));
    }

    [Fact]
    public void GameServicesConnectOnceAndKeepAchievements()
    {
        using Play play = new Play(1);
        int connected = 0;
        UM_GameServiceManager.OnPlayerConnected += () => connected++;
        // A second connect while already connected must not raise the connected event again.
        play.Do("connect", "connect");
        Assert.Equal(1, connected);
        Assert.Equal(UM_ConnectionState.CONNECTED, UM_GameServiceManager.Instance.ConnectionSate);
        play.Do("unlock", "increment 30", "achievements");
        Assert.Contains("[GameServices] AchievementSample_1 100%", play.Output);
        Assert.Contains("[GameServices] AchievementSample_2 30%", play.Output);
        play.Do("reset", "disconnect");
        Assert.Equal(UM_ConnectionState.DICONNECTED, UM_GameServiceManager.Instance.ConnectionSate);
    }

    [Theory]
    [InlineData("vi_VN.UTF-8", Language.Vietnamese)]
    [InlineData("zh_TW.UTF-8", Language.TQ_PhonThe)]
    [InlineData("fr_FR.UTF-8", Language.English)]
    public void TheLanguageFollowsTheSystemLanguage(string lang, Language language)
    {
        // LANG is set before the session starts because the language is chosen from it at startup.
        Environment.SetEnvironmentVariable("LANG", lang);
        using Play play = new Play(1);
        Assert.Equal(language, PlayerDataHandler.Instance.Data.Config.CurrentLanguage);
        HelpLang help = Object.FindObjectOfType<HelpLang>();
        // All three rows expect the same help font and text prefix, whatever language is selected.
        Assert.Equal("TQ", help.txtMest.font.name);
        Assert.StartsWith("拖动", help.txtMest.text);
    }
}
