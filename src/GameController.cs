using ApplicationCore.Singletons;
using System.Collections;
using System.Collections.Generic;

using Enemies;
using GlobalData;
using Guns;
using PlayerData;

using UnityEngine;

/// <summary>
/// Drives one level through start, play and end, and restarts that loop after a revive is accepted
/// or declined.
/// </summary>
public class GameController : SingletonMonoBehaviour<GameController>
{
    /// <summary>
    /// Define whether the game is complete or not
    /// If you don't eliminate all enemies or lose after your hp less than 0, the game won't complete
    /// </summary>
    private bool isGameComplete;

    /// <summary>
    /// I add this feature because countdown game need the amout of time the player must play in game
    /// </summary>
    private bool isCountDownGame;

    /// <summary>
    /// A certain amount of time the player must play in an app
    /// </summary>
    private int gameTime;

    /// <summary>
    /// Time left in game if isCountDownGame == true
    /// </summary>
    private int remainingTime;

    /// <summary>
    /// Moment when the level start
    /// </summary>
    private float startGameTime;

    /// <summary>
    /// Number of enemies in this level (used to inform that the end)
    /// </summary>
    private int enemiesInThisLevel;

    /// <summary>
    /// Moment when the player starts to play the game
    /// This variable is used to calculate remaining time
    /// </summary>
    private float startPlayingTime;

    /// <summary>
    /// Current wave the player is playing
    /// </summary>
    private int currentWave;

    /// <summary>
    /// Is generating new wave
    /// </summary>
    private bool isGeneratingNewWave;

    /// <summary>
    /// Seconds passed since the start of game
    /// </summary>
    private int secondPassed;

    /// <summary>
    /// Number of enemies the player has killed
    /// </summary>
    private int killedEnemies;

    //Reference
    private LevelData currentLevelData;

    private List<BaseEnemy> enemies;

    public UiGameplayController gameplayUI;

    private AttackTarget attackTarget;
    private EnemyFactory enemyFactory;

    public WinPopupController winPopup;
    public LosePopupController losePopup;
    private RevivePopUpController revivePopup;
    public BuyRevivePopUpController buyRevivePopup;
    private TimePanelController timePanelController;

    private GunList gunList;

    /// <summary>
    /// Count enemies = Total by config (Not like 'enemiesInThisLevel' is only enemies current alive)
    /// </summary>
    public int countEnemyFull;

    #region Property
    /// <summary>
    /// Setting this also refreshes the time panel, so the panel must be found before any
    /// assignment.
    /// </summary>
    public int RemainingTime
    {
        get { return remainingTime; }
        set
        {
            remainingTime = value;
            timePanelController.DisplayTime(remainingTime);
        }
    }

    /// <summary>
    /// Setting the level also recounts enemiesInThisLevel from the wave config, which the end check
    /// compares kills against.
    /// </summary>
    public LevelData CurrentLevelData
    {
        get { return currentLevelData; }
        set
        {
            currentLevelData = value;
            SetEnemiesNumber(currentLevelData);
        }
    }

    public List<BaseEnemy> Enemies
    {
        get { return enemies; }
        set { enemies = value; }
    }

    public EnemyFactory EnemyFactory { get => enemyFactory; set => enemyFactory = value; }
    #endregion

    /// <summary>
    /// Start the game.
    /// There is a second chance "revive" if the player lose an then revive to play again (Just one time)
    /// </summary>
    private bool hasSecondChance = true;


    /// <summary>
    /// References must be fetched before the params are reset and the loop starts, since the loop
    /// reads the UI and the attack target.
    /// </summary>
    public void StartGame()
    {
        GetReferences();
        InitGameParams();

        InformTimelineManagerToStartGame();
        hasSecondChance = true;

        //Count number enemy full
        foreach (WaveInfo waveInfo in currentLevelData.ListInfoWave)
        {
            foreach (int number in waveInfo.numbers)
            {
                countEnemyFull = countEnemyFull + number;
            }
        }

        updateUICountEnemy();
        
        //Set money to UI
        gameplayUI.txtGold.text = TextUtilities.NumberStandardization(GoldHelper.GetCurrentGold());
        StartCoroutine(GameLoop());
    }


    public void updateUICountEnemy()
    {
        gameplayUI.textCountEnemy.text = string.Format("{0}/{1}", killedEnemies, countEnemyFull);

	}

	/// <summary>
	/// The enemy pool is filled once in Awake, before any level starts spawning from the factory.
	/// </summary>
	private void Awake()
    {
        enemyFactory = GetComponent<EnemyFactory>();
        PoolEnemy();
    }

    private void PoolEnemy()
    {
        enemyFactory.PoolEnemy();
    }

    /// <summary>
    /// The tutorial start event is sent one frame after the UI is shown.
    /// </summary>
    IEnumerator GameStart()
    {
        gameplayUI.ammoPanelController.gameObject.SetActive(true);
        gameplayUI.gameObject.SetActive(true);

        startGameTime = Time.time;
        winPopup.Init(); // Init data for reward

        yield return null;
        DuumMessage message = new DuumMessage(
            DuumMessageType.OnTutorialEventFire,
            new int[] {
                currentLevelData.ID,
                (int)TutorialEvent.Start
            }
        );
        DuumEventManager.Instance.SendMessage(message);
    }

    /// <summary>
    /// Checks the end condition about every 0.5 seconds: timer, then wave, each separated by a
    /// short wait.
    /// </summary>
    IEnumerator GamePlay()
    {
        //GameController checks conditions to observe whether the game is end
        do
        {
            yield return new WaitForSeconds(0.1f);

            UpdateTimer();  //Timeline
            yield return new WaitForSeconds(0.2f);

            UpdateWave();   //Timeline
            yield return new WaitForSeconds(0.2f);
        }
        while (!IsEndGame());
    }

    /// <summary>
    /// endTime is taken before the one second wait so the bonus time excludes that delay.
    /// </summary>
    IEnumerator GameEnd()
    {
        float endTime = Time.time;
        gameplayUI.gameObject.SetActive(false);

        bool isWin = IsWin();
        yield return new WaitForSeconds(1f);

        int[] gunIds = FindObjectOfType<GunList>().gunIds;  //Get gun equipped

        if (isWin)
        {
            AttackTarget attackTarget = FindObjectOfType<AttackTarget>();

            DuumMessage message = new DuumMessage(
                DuumMessageType.OnHealthChanged,
                new int[]{
                    attackTarget.CurrentHP, 
                    attackTarget.maxHP, 
                    currentLevelData.ID
                }
            );
            DuumEventManager.Instance.SendMessage(message);

            winPopup.SetBonusFactor(
                (int)(endTime - startGameTime),
                killedEnemies,
                attackTarget.CurrentHP / (float)attackTarget.maxHP
            );
            winPopup.Open();
            
            //Analytic
            PlayerData.Progress progress = PlayerDataHandler.Instance.Data.PlayerProgress;
            // For example, at level 3 the player gains 30 XP for a win.
            progress.CurrentXP += (progress.CurrentLevel * 10);
            AnalyticsClient.Instance.setAnalyticValue(
                "Level_" + currentLevelData.ID,
                new Firebase.Analytics.Parameter("Stage", "Win"),
                new Firebase.Analytics.Parameter("Paying_Time", Time.time - startPlayingTime),
                new Firebase.Analytics.Parameter("HP", attackTarget.CurrentHP / (float)attackTarget.maxHP),
                new Firebase.Analytics.Parameter("Use_Revive", hasSecondChance ? 0 : 1)
                ,new Firebase.Analytics.Parameter("Gun_Use_1", gunIds.Length>0 ? "" + gunIds[0] : "null")  //Test if reset scene, gun = null
                ,new Firebase.Analytics.Parameter("Gun_Use_2", gunIds.Length>1 ? "" + gunIds[1] : "null")
            );
        }
        else
        {
            //You lose
            if (hasSecondChance)    //Revive
            {
                Revive();
                yield break;
            }
            
            losePopup.Open();
            AnalyticsClient.Instance.setAnalyticValue(
                "Level_" + currentLevelData.ID,
                new Firebase.Analytics.Parameter("Stage", "Lose"),
                new Firebase.Analytics.Parameter("Paying_Time", Time.time - startPlayingTime),
                new Firebase.Analytics.Parameter("Use_Revive", hasSecondChance ? 0 : 1)
                , new Firebase.Analytics.Parameter("Gun_Use_1", gunIds.Length > 0 ? "" + gunIds[0] : "null")  //Test if reset scene, gun = null
                , new Firebase.Analytics.Parameter("Gun_Use_2", gunIds.Length > 1 ? "" + gunIds[1] : "null")
            );
        }

        LevelIDType type = LevelIDTypeChecker.GetType(currentLevelData.ID);
		switch(type)
        {
            case LevelIDType.Treasure:
                DuumMessage message = new DuumMessage(DuumMessageType.TreasureLevelCompleted, new int[] { isWin ? 1 : 0 });
                DuumEventManager.Instance.SendMessage(message);
                break;

            case LevelIDType.Endless:
                DuumMessage message1 = new DuumMessage(DuumMessageType.EndlessLevelCompleted, new int[] { (int)(endTime - startGameTime) });
                DuumEventManager.Instance.SendMessage(message1);
                break;

            default:
                break;
		}
    }

    /// <summary>
    /// Runs start, play and end in strict order; each phase waits for the previous coroutine to
    /// finish.
    /// </summary>
    IEnumerator GameLoop()
    {
        yield return StartCoroutine(GameStart());
        yield return StartCoroutine(GamePlay());
        yield return StartCoroutine(GameEnd());
    }

    /// <summary>
    /// End game if... Many conditions
    /// </summary>
    bool IsEndGame()
    {
        // Ends when every configured enemy is killed and none are alive, when HP hits zero, or
        // when the countdown runs out.
        if ((enemies.Count == 0 && killedEnemies >= enemiesInThisLevel) || attackTarget.CurrentHP <= 0 || IsTimeOut())
        {
            return true;
        }

        return false;
    }


    /// <summary>
    /// Second chance for the player
    /// </summary>
    void Revive()
    {
        Time.timeScale = 0;
        hasSecondChance = false;

        ItemCollectedData itemRevive = PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(ItemType.Revive);

        if (itemRevive != null && itemRevive.Quantity > 0)
        {
            // Each listener is removed before it is added, so a revive on a later level calls it once.
            revivePopup.e_OnCloseRevivePopUp.RemoveListener(OnCancelRevive);
            revivePopup.e_OnCloseRevivePopUp.AddListener(OnCancelRevive);
            revivePopup.e_OnUseReviveItem.RemoveListener(UseReviveItem);
            revivePopup.e_OnUseReviveItem.AddListener(UseReviveItem);
            revivePopup.Open();
        }
        else    //Show popup buy revive item
        {
            buyRevivePopup.e_OnCloseRevivePopUp.RemoveListener(OnCancelRevive);
            buyRevivePopup.e_OnCloseRevivePopUp.AddListener(OnCancelRevive);
            buyRevivePopup.e_OnCompleteBuyReviveItem.RemoveListener(BuyReviveIngame);
            buyRevivePopup.e_OnCompleteBuyReviveItem.AddListener(BuyReviveIngame);
            buyRevivePopup.Open();
        }
    }

    public void BuyReviveIngame()
    {
        InAppPurchaseMain.Instance.BuyItemInApp("buy_revive_ingame");
    }

    public void SuccessRevive()
    {
        UseReviveItem();
        buyRevivePopup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resumes time and reruns the whole loop, so GameStart runs again after a declined revive.
    /// </summary>
    public void OnCancelRevive()
    {
        Time.timeScale = 1;
        StartCoroutine(GameLoop());
    }

    /// <summary>
    /// Restores full HP before rerunning the loop, otherwise the end check would fire immediately.
    /// </summary>
    private void OnCompleteRevive()
    {
        Time.timeScale = 1;
        attackTarget.CurrentHP = attackTarget.maxHP;
        StartCoroutine(GameLoop());
    }
    public void UseReviveItem()
    {
        ReviveItem reviveItem = FindObjectOfType<ReviveItem>();
        reviveItem.SendMessage("ActivateItemEffect");
        reviveItem.e_OnCompleteReviveEffect.RemoveListener(OnCompleteRevive);
        reviveItem.e_OnCompleteReviveEffect.AddListener(OnCompleteRevive);
    }

    /// <summary>
    /// Whether the game is win or not
    /// </summary>
    bool IsWin()
    {
        // A loss by HP still counts as a win on endless levels, where the kill count is saved as
        // the score.
        if (attackTarget.CurrentHP <= 0)
        {
            //Endless type
            if (LevelIDTypeChecker.GetType(currentLevelData.ID) == LevelIDType.Endless)
            {
                PlayerDataHandler.Instance.Data.PlayerProgress.EndLess.numberOfKilledEnemy = killedEnemies;
                return true;
            }

            return false;
        }

        // Timing out is checked before an empty enemy list, so a timeout with no enemies alive is
        // a loss.
        if (IsTimeOut())
        {
            return false;
        }

        if (enemies.Count == 0)
        {
            if (LevelIDTypeChecker.GetType(currentLevelData.ID) == LevelIDType.Endless)
            {
                PlayerDataHandler.Instance.Data.PlayerProgress.EndLess.numberOfKilledEnemy = killedEnemies;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Get amount of time the player must play in game
    /// </summary>
    public void InitCountDownGame(bool countDownGame, int gameTime)
    {
        isCountDownGame = countDownGame;
        if (isCountDownGame)
        {
            this.gameTime = gameTime;
            timePanelController = FindObjectOfType<TimePanelController>();
            RemainingTime = gameTime;
        }
    }

    //--------------------TIMELINE-------------------------//
    private void InformTimelineManagerToStartGame()
    {
        MapManager.Instance.TimelineManager.TriggerEvent(TimelineEventType.StartGame, 0);
    }

    //--------------------TIMER-------------------------//
    /// <summary>
    /// Starting a timer when the player start to play game
    /// </summary>
    public void StartGameTimer()
    {
        startPlayingTime = Time.time;
        gameplayUI.touchpad.gameObject.SetActive(true);
        if (gameplayUI.touchpadR)
        {
            gameplayUI.touchpadR.gameObject.SetActive(true);
        }
        if (gameplayUI.joystick)
        {
            gameplayUI.joystick.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Adds the score to the remaining time only in countdown games; otherwise it is ignored.
    /// </summary>
    public void Score(int score)
    {
        if (isCountDownGame)
        {
            RemainingTime += score;
        }
    }

    void UpdateTimer()
    {
        // startPlayingTime is -1 until StartGameTimer runs, so the timer stays idle until play
        // begins.
        if (startPlayingTime < 0)
        {
            return;
        }

        int currentSecond = Mathf.FloorToInt(Time.time - startPlayingTime);

        // This fires at most once per call, so if several seconds pass between calls the countdown
        // drops by one only.
        if (currentSecond > secondPassed) // Re-check because everytime this function is invoked, it's not sure we have new event, so we must use a filter here
        {
            secondPassed = currentSecond;

            //Generate the event so the object subscribes to Timeline can use this information too
            MapManager.Instance.TimelineManager.TriggerEvent(TimelineEventType.SecondsPassed, secondPassed);

            if (isCountDownGame)
            {
                RemainingTime--;
            }
            else
            {
                timePanelController.DisplayTime(currentSecond);
            }
        }
    }

    //--------------------WAVE-------------------------//
    void UpdateWave()
    {
        // A wave counts as cleared only after its spawn delay has elapsed and no enemies are
        // alive.
        if (currentWave > 0 // Don't update logic if the wave hasn't been initialized
            && enemies.Count == 0 // Clear wave
            && !isGeneratingNewWave)
        {
            int clearedWaveIndex = currentWave - 1; // Wave index starts from 0 similar to normal array (I want to make the JSON more simple :( )
            MapManager.Instance.TimelineManager.TriggerEvent(TimelineEventType.ClearWave, clearedWaveIndex);
            GenerateNewWave();
        }
    }

    public void GenerateNewWave()
    {
        // Past the last wave nothing spawns, and the end check finishes the game.
        if (currentWave >= currentLevelData.ListInfoWave.Length)
        {
            return;
        }
        isGeneratingNewWave = true;
        WaveInfo infoWave = currentLevelData.ListInfoWave[currentWave];
        SpawnEnemies(infoWave);
        currentWave++;
    }

    /// <summary>
    /// All config arrays are indexed in parallel with enemyIDs and must be at least as long.
    /// </summary>
    void SpawnEnemies(WaveInfo info)
    {
        for (int i = 0; i < info.enemyIDs.Length; i++)
        {
            float spawnTimeValue = info.spawnTimeValues[i];
            int number = info.numbers[i];
            int id = info.enemyIDs[i];
            float hpScale = info.hpScales[i];
            float speedScale = info.speedScales[i];
            float sizeScale = info.sizeScales[i];
            int spawningGate = info.spawningGates[i];

            // Each entry spawns its count of enemies at once, all after the same delay.
            for (int j = 1; j <= number; j++)
            {
                StartCoroutine(SpawnEnemy(id, hpScale, speedScale, sizeScale, spawningGate, spawnTimeValue));
            }
        }

        // The last entry's spawn time decides when the next wave may be generated, so it should be
        // the latest delay.
        float time = info.spawnTimeValues[info.spawnTimeValues.Length - 1];
        StartCoroutine(EnableGeneratingNewWaveAfter(time));
    }

    /// <summary>
    /// Summon enemy
    /// </summary>
    IEnumerator SpawnEnemy(int id, float hpScale, float speedScale, float sizeScale, int gateID, float delay)
    {
        yield return new WaitForSeconds(delay);
        ScaledField scales = new ScaledField(hpScale, speedScale, sizeScale);
        enemyFactory.SpawnEnemy(id, scales, gateID);
    }

    IEnumerator EnableGeneratingNewWaveAfter(float timePeriod)
    {
        yield return new WaitForSeconds(timePeriod);
        isGeneratingNewWave = false;
    }

    //-----------------COMMON----------------//
    bool IsTimeOut()
    {
        if (isCountDownGame)
        {
            return RemainingTime <= 0;
        }
        return false;
    }

    //Player summon characters
    public void SpawnAMinion()
    {
        Vector3 pos = attackTarget.transform.position;
        // 401 is the fixed enemy id used for a player minion.
        enemyFactory.SpawnPlayerMinion(401, pos);
    }
    private List<BaseEnemy> playerMinions = new List<BaseEnemy>();
    public List<BaseEnemy> PlayerMinions { get => playerMinions; set => playerMinions = value; }

    /// <summary>
    /// Get references
    /// </summary>
    private void GetReferences()
    {
        gameplayUI = FindObjectOfType<UiGameplayController>();
        attackTarget = MapManager.Instance.AttackTarget;
        winPopup = gameplayUI.winPopup;
        losePopup = gameplayUI.losePopup;
        revivePopup = gameplayUI.revivePopup;
        buyRevivePopup = gameplayUI.buyRevivePopup;

        gunList = FindObjectOfType<GunList>();
        timePanelController = FindObjectOfType<TimePanelController>();
    }

    private void InitGameParams()
    {
        // -1 marks that play has not started yet; UpdateTimer checks for it.
        startPlayingTime = -1;
        currentWave = 0;
        enemies = new List<BaseEnemy>();
        isGeneratingNewWave = false;
        isGameComplete = false;
        killedEnemies = 0;
        secondPassed = 0;
        countEnemyFull = 0;
    }

    private void SetEnemiesNumber(LevelData info)
    {
        WaveInfo[] listInfoWave = info.ListInfoWave;
        enemiesInThisLevel = 0; // Reset
        for (int i = 0; i < listInfoWave.Length; i++)
        {
            for (int j = 0; j < listInfoWave[i].numbers.Length; j++)
            {
                enemiesInThisLevel += listInfoWave[i].numbers[j];
            }
        }
    }

    /// <summary>
    /// Returns null while more than one enemy is alive and throws when none are.
    /// </summary>
    public BaseEnemy LastEnemyStand()
    {
        if (enemies.Count > 1)
        {
            return null;
        }
        return enemies[0];
    }

    public void OnKillEnemy(int enemyId)
    {
        killedEnemies++;

        updateUICountEnemy();

        DuumMessage message = new DuumMessage(
            DuumMessageType.OnKillEnemy,
            new int[]
            {
                enemyId,
                gunList.GetCurrentWeapon().gunID

            }
        );
        DuumEventManager.Instance.SendMessage(message);
    }
}
