/*
 * Serializable data indexed by GunFactory: each family holds tiers, and each tier holds gun
 * prefabs.
 */
using System;
using UnityEngine;

namespace GunFamily
{
    [Serializable]
    public class GunFamily
    {
        public string gunFamilyName;
        public GunTier[] tiers;
    }

    [Serializable]
    public class GunTier
    {
        public string tierName;
        public GameObject[] gunPrefabs;
    }
}
