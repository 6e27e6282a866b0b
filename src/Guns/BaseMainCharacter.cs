using Enemies;
using UnityEngine;

namespace Guns
{
    /// <summary>
    /// The player's character: a tap on the enemy under the crosshair fires the current gun at it.
    /// </summary>
    public class BaseMainCharacter : MonoBehaviour
    {
        public void Shoot(BaseEnemy enemy)
        {
            GetComponent<GunList>().GetCurrentWeapon().Shoot(enemy);
        }
    }
}
