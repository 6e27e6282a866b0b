/*
 * Sets up Firebase Analytics and Remote Config and offers thin wrappers for logging events,
 * screens and user properties. Awake keeps the first instance as a static singleton and stores the
 * device identifier as the analytics user id. Start then runs two separate dependency checks: one
 * leads to analytics initialization, the other loads bundled level, wave and treasure config files
 * as Remote Config defaults and then fetches remote values. When dependencies need fixing, both
 * follow-up steps run in task continuations after the async fix, not during Start. Fetched values
 * take effect only when the last fetch status is Success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using GlobalData;
using PlayerData;
using UnityEngine;

public class AnalyticsClient : MonoBehaviour
{
    /// <summary>
    /// Static so any scene code can reach the first instance through Instance; it stays null until
    /// some Awake has run.
    /// </summary>
    static AnalyticsClient instance;

    public static AnalyticsClient Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Upper bound on logText length; DebugLog drops whole lines from the front until the text
    /// fits.
    /// </summary>
    const int kMaxLogSize = 16382;
    string logText = string.Empty;
    /// <summary>
    /// Both start as UnavailableOther until checked; there are two fields because each setup path
    /// checks and fixes dependencies on its own.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    private DependencyStatus dependencyStatusRC = DependencyStatus.UnavailableOther;

    void Awake()
    {
        // Destroy is deferred to the end of the frame, so a duplicate still runs the rest of Awake
        // and rewrites userId with the same device identifier.
        if (instance != null) Destroy(gameObject);
        else
        { instance = this;
        }

        // Must be set before InitializeFirebase reads it; Awake runs before Start, which starts
        // that path.
        ConfigAnalyticsClient.userId = SystemInfo.deviceUniqueIdentifier;
    }

    // When the app starts, check to make sure that we have
    // the required dependencies to use Firebase, and if not,
    // add them if possible.
	
    void Start()
    {
        setupFirebase();

        // Marks loading done as soon as setupFirebase returns, without waiting for the dependency
        // fix or the fetch, which finish asynchronously.
        GetComponent<DataLoadingTracker>().SetDataLoadedSuccessfully();
    }

    private void setupTestAnalytics()
    {
        setAnalyticValue("TestMultiParam",
            new Parameter("param1", "value Param 1"),
            new Parameter("param2", 100));

        setAnalyticValue("TestMultiParam",
            new Parameter("param1", "value Param 1"),
            new Parameter("param3", 100.54));

        setAnalyticValue("TestMultiParam",
            new Parameter("param1", "value Param 333"),
            new Parameter("param2", 500));

        setAnalyticValue("TestSignleParam");
        setAnalyticValue("TestInt","paramInt1",222);
        setAnalyticValue("TestFloat","paramFloat1",222.222);
        setAnalyticValue("TestString","paramString","test1");

        analyticsSetCurrentScreen("testScreen","classtest");
        analyticsSetUserProperty("propertyTest1","test1");
        analyticsSetUserProperty("propertyTest2","test2");
        analyticsSetUserProperty("propertyTest2","test3");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Builds the Remote Config default map from local Resources text files, keyed by the names
    /// LevelDataHandler and TreasureLevelDataFactory produce, then installs the map and starts a
    /// fetch.
    /// </summary>
    public void firstSetupFirebase()
    {
        // Set default values.
        Dictionary<string, object> defaults = new Dictionary<string, object>();
        {
            // The chapter 0, level 0 config and its wave 1 entry are added without a null check,
            // so those files must exist.
            int mapId = LevelDataHandler.GetMapIdByChapterAndLevel(0, 0);
            string configKey = LevelDataHandler.GetConfigKeyNameFirebase(mapId);
            TextAsset configFile = Resources.Load(LevelDataHandler.GetConfigFileName(mapId)) as TextAsset;
            defaults.Add(configKey, configFile.text);
        }

        {
            string waveInfoKey = LevelDataHandler.GetWaveInfoFirebaseKey(0, 1);
            TextAsset waveInfoFile = Resources.Load(LevelDataHandler.GetWaveInfoFileName(0, 1)) as TextAsset;
            defaults.Add(waveInfoKey, waveInfoFile.text);
        }

        // Covers chapters 1 and 2 with levels 0 to 9, so at most 20 config entries and 60 wave
        // entries; a level whose config file does not load is skipped along with its waves.
        for (int chapterId = 1; chapterId <= 2; chapterId++)
        {
            for (int levelIndex = 0; levelIndex < 10; levelIndex++)
            {
                int mapId = LevelDataHandler.GetMapIdByChapterAndLevel(chapterId, levelIndex);
                string configKey = LevelDataHandler.GetConfigKeyNameFirebase(mapId);
                TextAsset configFile = Resources.Load(LevelDataHandler.GetConfigFileName(mapId)) as TextAsset;
                if (configFile == null)
                    continue;
                defaults.Add(configKey, configFile.text);

                // For each level whose config loaded, the wave 1 to 3 files are read without a
                // null check, so all three must exist.
                for (int waveId = 1; waveId <= 3; waveId++)
                {
                    string waveInfoKey = LevelDataHandler.GetWaveInfoFirebaseKey(mapId, waveId);
                    TextAsset waveInfoFile = Resources.Load(LevelDataHandler.GetWaveInfoFileName(mapId, waveId)) as TextAsset;
                    defaults.Add(waveInfoKey, waveInfoFile.text);
                }
            }
        }

        // Setup treasure data.
        foreach (TreasureLevelType type in Enum.GetValues(typeof(TreasureLevelType)))
        {
            // Every enum value except None needs a local file and its own key, since
            // Dictionary.Add throws on a duplicate key.
            if (type == TreasureLevelType.None)
                continue;

            string key = TreasureLevelDataFactory.GetFirebaseKey(type);
            TextAsset file = Resources.Load(TreasureLevelDataFactory.GetLocalConfigFileName(type)) as TextAsset;
            defaults.Add(key, file.text);
        }

        // Defaults are installed before the fetch so reads return the bundled text until fetched
        // values are activated.
        FirebaseRemoteConfig.SetDefaults(defaults);
        FetchData();
    }

    public void setAnalyticValue(string name)
    {
        FirebaseAnalytics.LogEvent(name);
    }

    /// <summary>
    /// These overloads pass straight to FirebaseAnalytics.LogEvent; the argument type picks the
    /// overload, e.g. 222 goes to the int version and 222.222 to the double one.
    /// </summary>
    public void setAnalyticValue(string name, string parameterName, int value)
    {
        FirebaseAnalytics.LogEvent(name, parameterName, value);
    }

    public void setAnalyticValue(string name, string parameterName, double value)
    {
        FirebaseAnalytics.LogEvent(name, parameterName, value);
    }

    public void setAnalyticValue(string name, string parameterName, string value)
    {
        FirebaseAnalytics.LogEvent(name, parameterName, value);
    }

    /// <summary>
    /// Accepts any number of Parameter objects for one event, so one event can carry mixed int,
    /// double and string values.
    /// </summary>
    public void setAnalyticValue(string name, params Parameter[] parameters)
    {
        FirebaseAnalytics.LogEvent(name, parameters);
    }

    public void analyticsSetCurrentScreen(string screenName, string screenClass)
    {
        FirebaseAnalytics.SetCurrentScreen(screenName, screenClass);
    }
    //set User Id
    public void analyticsSetUserId(string userId)
    {
        FirebaseAnalytics.SetUserId(userId);
    }
    //set User Property
    public void analyticsSetUserProperty(string name, string userProperty)
    { 
       FirebaseAnalytics.SetUserProperty(name,userProperty);
    }

    private void setupFirebase()
    {
        startFirebaseAnalytic();
        setupRemoteConfig();
    }

    private void startFirebaseAnalytic()
    {
        dependencyStatus = FirebaseApp.CheckDependencies();
        if (dependencyStatus != DependencyStatus.Available)
        {
            // The continuation runs after the async fix, not on the Start call path; it checks
            // again and initializes only if dependencies are now available.
            FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
                dependencyStatus = FirebaseApp.CheckDependencies();
                if (dependencyStatus == DependencyStatus.Available)
                {
                    InitializeFirebase();
                }
                else
                {
                    Debug.LogError(
                        "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            });
        }
        else
        {
            InitializeFirebase();
        }
    }

    // Initialize Firebase Analytics:
    void InitializeFirebase()
    {
        DebugLog("Enabling data collection.");
        // Collection is switched on before the user property and id are set, so those apply to the
        // enabled session.
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        DebugLog("Set user properties.");
        // Set a user property.
        FirebaseAnalytics.SetUserProperty("System", "Android");
        // Uses the device identifier that Awake stored in the shared static field.
        FirebaseAnalytics.SetUserId(ConfigAnalyticsClient.userId);
    }

    // Log an event with no parameters.
    public void AnalyticsLogin()
    {
        DebugLog("Logging a login event.");
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
    }

    // Log an event with a float.
    public void AnalyticsProgress()
    {
        DebugLog("Logging a progress event.");
        // Like the other sample events below, this logs fixed constant values, not values from
        // game state.
        FirebaseAnalytics.LogEvent("progress", "percent", 0.4f);
    }

    // Log an event with an int parameter.
    public void AnalyticsScore()
    {
        DebugLog("Logging a post-score event.");
        FirebaseAnalytics.LogEvent(
    FirebaseAnalytics.EventPostScore,
    FirebaseAnalytics.ParameterScore,
    42);
    }

    // Log an event with a string parameter.
    public void AnalyticsGroupJoin()
    {
        DebugLog("Logging a group join event.");
        FirebaseAnalytics.LogEvent(
    FirebaseAnalytics.EventJoinGroup,
    FirebaseAnalytics.ParameterGroupId,
    "spoon_welders");
    }

    // Log an event using multiple parameters.
    public void AnalyticsLevelUp()
    {
        DebugLog("Logging a level up event.");
        FirebaseAnalytics.LogEvent(
    FirebaseAnalytics.EventLevelUp,
                     new Parameter(FirebaseAnalytics.ParameterLevel, 5),
                     new Parameter(FirebaseAnalytics.ParameterCharacter, "mrspoon"),
                     new Parameter("hit_accuracy", 3.14f)
    );
    }

    private void setupRemoteConfig()
    {
        // Repeats the dependency check on its own field, so Remote Config setup does not depend on
        // the analytics path finishing first.
        dependencyStatusRC = FirebaseApp.CheckDependencies();
        if (dependencyStatusRC != DependencyStatus.Available)
        {
            FirebaseApp.FixDependenciesAsync().ContinueWith(task =>
            {
                dependencyStatusRC = FirebaseApp.CheckDependencies();
                if (dependencyStatusRC == DependencyStatus.Available)
                {
                    firstSetupFirebase();
                }
                else
                {
                    Debug.LogError(
                        "Could not resolve all Firebase dependencies: " + dependencyStatusRC);
                }
            });
        }
        else
        {
            firstSetupFirebase();
        }
    }

    /// <summary>
    /// ExecuteSynchronously runs FetchComplete on the thread that completes the fetch task rather
    /// than scheduling it separately.
    /// </summary>
    public void FetchData()
    {
        Debug.Log("FetchData");
        FirebaseRemoteConfig.FetchAsync().ContinueWith(FetchComplete, TaskContinuationOptions.ExecuteSynchronously);
    }

    private void FetchComplete(Task fetchTask)
    {
       // Only logs how the task ended; the outcome that matters is read afterwards from
       // LastFetchStatus.
       if (fetchTask.IsCanceled)
        {
            DebugLog("Fetch canceled.");
        }
        else if (fetchTask.IsFaulted)
        {
            DebugLog("Fetch encountered an error.");
        }
        else if (fetchTask.IsCompleted)
        {
            DebugLog("Fetch completed successfully!");
        }

        switch (FirebaseRemoteConfig.Info.LastFetchStatus)
        {
            case LastFetchStatus.Success:
                // Fetched values become visible to Remote Config reads only after this call; on
                // any other status the defaults stay in effect.
                FirebaseRemoteConfig.ActivateFetched();
                DebugLog("Remote data loaded and ready.");
                break;
            case LastFetchStatus.Failure:
                // Failure reasons other than Error and Throttled match no case and are not logged.
                switch (FirebaseRemoteConfig.Info.LastFetchFailureReason)
                {
                    case FetchFailureReason.Error:
                        DebugLog("Fetch failed for unknown reason");
                        break;
                    case FetchFailureReason.Throttled:
                        DebugLog("Fetch throttled until " + FirebaseRemoteConfig.Info.ThrottledEndTime);
                        break;
                }
                break;
            case LastFetchStatus.Pending:
                DebugLog("Latest Fetch call still pending.");
                break;
        }
    }

	public void DebugLog(string s)
    {
        print(s);
        logText += s + "\n";

        // Each entry ends in a newline, so IndexOf always finds one and the loop ends; if one
        // entry alone exceeds the cap, the last pass removes it too and leaves an empty log.
        while (logText.Length > kMaxLogSize)
        {
            int index = logText.IndexOf("\n");
            logText = logText.Substring(index + 1);
        }
    }
}
