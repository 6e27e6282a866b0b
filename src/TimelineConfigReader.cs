/*
 * Loads a timeline text asset by the name given at construction, parses its JSON as a
 * TimelineConfig and returns only its Events; each call loads and parses again.
 */
using UnityEngine;

/// <summary>
/// Reads a level's timeline from Resources/Timelines.
/// </summary>
public class TimelineConfigReader
{
    private readonly string fileName;

    public TimelineConfigReader(string fileName)
    {
        this.fileName = fileName;
    }

    public TimelineEvent[] ReadFile()
    {
        TextAsset file = Resources.Load("Timelines/" + fileName) as TextAsset;
        return JsonUtility.FromJson<TimelineConfig>(file.text).Events;
    }
}
