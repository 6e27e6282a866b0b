using UnityEngine;

namespace Guns
{
    public static class GunHelper
    {
        /// <summary>
        /// Gives a spawned gun its id's model: the gun reports that id and is named after it.
        /// isPreview marks a menu's preview model, which the gameplay scene never asks for.
        /// </summary>
        public static void LoadGunModel(int id, Transform gun, bool isPreview)
        {
            gun.GetComponent<GunController>().gunID = id;
            gun.name = "Gun_" + id;
        }
    }
}
