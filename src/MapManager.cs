using ApplicationCore.Singletons;
using UnityEngine;

/// <summary>
/// Catch all events on the gameplay scene in progress
/// </summary>
public class MapManager : SingletonMonoBehaviour<MapManager>
{
    /// <summary>
    /// Player object
    /// </summary>
    [SerializeField] AttackTarget attackTarget;

    /// <summary>
    /// Obtain information paths on the scene
    /// </summary>
    [SerializeField] PathsNoisesController pathsNoisesController;

    /// <summary>
    /// Command information from your player (human being)
    /// </summary>
    [SerializeField] Guns.BaseMainCharacter mainCharacter;

    /// <summary>
    /// Control processes in the game
    /// </summary>
    [SerializeField] GameController gameController;

    /// <summary>
    /// Save the BossSpawn's position in scene
    /// </summary>
    [SerializeField] Transform bossSpawnPoint;

    [SerializeField] TimelineSystem timelineManager;


    public CutScenesManager cutSceneManager;

    public Guns.BaseMainCharacter MainCharacter { get => mainCharacter; set => mainCharacter = value; }
    public GameController GameController { get => gameController; set => gameController = value; }
    public AttackTarget AttackTarget { get => attackTarget; set => attackTarget = value; }
    public PathsNoisesController PathsNoisesController { get => pathsNoisesController; set => pathsNoisesController = value; }
    public Transform BossSpawnPoint { get => bossSpawnPoint; set => bossSpawnPoint = value; }
    /// <summary>
    /// Read only, because the timeline is wired in the scene and is not replaced at runtime.
    /// </summary>
    public TimelineSystem TimelineManager { get => timelineManager; }
}
