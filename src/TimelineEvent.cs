using System;

public enum TimelineEventType
{
    GameConstruct,
    StartGame,
    SecondsPassed,
    ClearWave
}

/// <summary>
/// When an event of this type and value happens, the method is sent to the named scene object.
/// </summary>
[Serializable]
public class TimelineEvent
{
    public TimelineEventType type;
    public int value;
    public string objectName;
    public string methodName;
}

/// <summary>
/// A timeline file: its list of events.
/// </summary>
[Serializable]
public class TimelineConfig
{
    public TimelineEvent[] Events;
}
