using Enemies;
using UnityEngine;

namespace Guns
{
    /// <summary>
    /// A gun: each shot deals its damage times the attack booster's multiplier.
    /// </summary>
    public class GunController : MonoBehaviour
    {
        public int gunID;
        public float damage;

        public float AttackPowerMultiply { get; set; } = 1;

        public void Shoot(BaseEnemy enemy)
        {
            enemy.TakeDamage(damage * AttackPowerMultiply);
        }
    }
}
