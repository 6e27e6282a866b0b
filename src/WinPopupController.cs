using UnityEngine;

/// <summary>
/// Shows the seconds played, the kills and the HP left when a level is won.
/// </summary>
public class WinPopupController : MonoBehaviour
{
    public tk2dTextMesh txtResult;

    private int seconds;
    private int killedEnemies;
    private float hpRatio;

    public void Init()
    {
        SetBonusFactor(0, 0, 0);
    }

    public void SetBonusFactor(int seconds, int killedEnemies, float hpRatio)
    {
        this.seconds = seconds;
        this.killedEnemies = killedEnemies;
        this.hpRatio = hpRatio;
    }

    public void Open()
    {
        gameObject.SetActive(true);
        txtResult.text = string.Format("{0}s {1} kills HP {2}%", seconds, killedEnemies, Mathf.FloorToInt(hpRatio * 100));
    }
}
