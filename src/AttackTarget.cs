using UnityEngine;

/// <summary>
/// What the enemies attack: the level is lost when its HP reaches zero.
/// </summary>
public class AttackTarget : MonoBehaviour
{
    public int maxHP;

    public int CurrentHP { get; set; }

    /// <summary>
    /// Set on the tutorial level, where the target takes no damage.
    /// </summary>
    public bool IsImmortal { get; set; }

    private void Awake()
    {
        CurrentHP = maxHP;
    }

    public void TakeDamage(int damage)
    {
        if (!IsImmortal)
        {
            CurrentHP -= damage;
        }
    }
}
