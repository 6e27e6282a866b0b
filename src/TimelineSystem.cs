using UnityEngine;

/// <summary>
/// Runs the level's timeline: each event that happens sends its method to its scene object.
/// </summary>
public class TimelineSystem : MonoBehaviour
{
    public TimelineEvent[] Events;

    public void TriggerEvent(TimelineEventType type, int value)
    {
        foreach (TimelineEvent timelineEvent in Events)
        {
            if (timelineEvent.type == type && timelineEvent.value == value)
            {
                GameObject.Find(timelineEvent.objectName).SendMessage(timelineEvent.methodName);
            }
        }
    }
}
