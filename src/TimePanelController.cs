using UnityEngine;

public class TimePanelController : MonoBehaviour
{
    public tk2dTextMesh txtTime;

    /// <summary>
    /// Shows the seconds as mm:ss.
    /// </summary>
    public void DisplayTime(int seconds)
    {
        txtTime.text = string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
    }
}
