public enum DuumMessageType
{
    OnTutorialEventFire,
    OnHealthChanged,
    TreasureLevelCompleted,
    EndlessLevelCompleted,
    OnKillEnemy,
    OnShareCompleted
}

public enum TutorialEvent
{
    Start
}

/// <summary>
/// A message on the game's event bus: its type and its numbers.
/// </summary>
public class DuumMessage
{
    public DuumMessageType Type { get; }
    public int[] Data { get; }

    public DuumMessage(DuumMessageType type, int[] data = null)
    {
        Type = type;
        Data = data;
    }
}
