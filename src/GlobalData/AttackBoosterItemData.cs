using System;
using UnityEngine;

namespace GlobalData
{
    /// <summary>
    /// The attack booster's settings: its overlay, how long the boost and the cool-down last, and
    /// the damage multiplier.
    /// </summary>
    [Serializable]
    public class AttackBoosterItemData
    {
        public GameObject Overlay;
        public float EffectTime;
        public float CooldownTime;
        public ItemType Type;
        public float Multiply;
    }
}
