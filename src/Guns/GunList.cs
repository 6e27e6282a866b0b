using System.Collections.Generic;
using UnityEngine;

namespace Guns
{
    /// <summary>
    /// The guns the player has equipped, spawned by id at Start; the first is the current one.
    /// </summary>
    public class GunList : MonoBehaviour
    {
        public int[] gunIds;

        private List<GunController> guns = new List<GunController>();

        private void Start()
        {
            foreach (int id in gunIds)
            {
                guns.Add(GunFactory.Instance.Spawn(id, transform).GetComponent<GunController>());
            }
        }

        public GunController GetCurrentWeapon()
        {
            return guns[0];
        }
    }
}
