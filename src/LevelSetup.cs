using ApplicationCore.Singletons;
using GlobalData;
using Guns;
using UnityEngine;

/// <summary>
/// Call when load a scene game, set data to game to play
/// </summary>
public class LevelSetup : MonoBehaviour
{
    private GameController gameController;
    [SerializeField] private Vector3 playerSpawnPos;

    private void Start()
    {
        gameController = MapManager.Instance.GameController;
        SetupMap(LevelDataHandler.Instance.CurrentLevel);

        MapManager.Instance.TimelineManager.TriggerEvent(TimelineEventType.GameConstruct, 0);
    }

    /// <summary>
    /// The game is started before the player and the timeline are set up, so the level data is in
    /// place when they read it.
    /// </summary>
    public void SetupMap(LevelData info)
    {
        //Game init
        StartGame(info);

        SetupPlayer(info);

        //Init the game events (interactable objects)
        BuildTimeline(info.Timeline);

        //I disable this script because I don't want it update all the time.
        enabled = false;
    }

    private void SetupPlayer(LevelData info)
    {
        BaseMainCharacter player = GameObject.Find("MainCharacter").GetComponent<BaseMainCharacter>();
        AttackTarget attackTarget = MapManager.Instance.AttackTarget;
        // Level 0 is the tutorial: the target cannot die and the pause button is hidden.
        if (info.ID == 0) // Tutorial level
        {
            attackTarget.IsImmortal = true;
        }
        else
        {
            attackTarget.IsImmortal = false;
        }

        if (info.ID == 0)   // Tutorial, hide pause button
        {
            FindObjectOfType<UiGameplayController>().pauseButton.gameObject.SetActive(false);
        } 
        else
        {
            FindObjectOfType<UiGameplayController>().pauseButton.gameObject.SetActive(true);
        }
    }

    private void BuildTimeline(string timelineFileName)
    {
        TimelineConfigReader reader = new TimelineConfigReader(timelineFileName);
        MapManager.Instance.TimelineManager.Events = reader.ReadFile();
    }

    /// <summary>
    /// Setup a gameplay
    /// </summary>
    private void StartGame(LevelData info)
    {
        gameController.enabled = true;
        gameController.CurrentLevelData = info;
        // A TimeMap of zero or less leaves the level without a countdown, so the timer counts up.
        if (info.TimeMap > 0)
        {
            gameController.InitCountDownGame(true, info.TimeMap);      //Set time level
        }
        // Resets the time scale in case an earlier scene left the game paused.
        Time.timeScale = 1f;
    }
}
