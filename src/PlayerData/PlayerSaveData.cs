using System;
using System.Collections.Generic;
using GlobalData;

namespace PlayerData
{
    /// <summary>
    /// What the game keeps of the player: gold, progress, items and settings.
    /// </summary>
    [Serializable]
    public class PlayerSaveData
    {
        public int Gold;
        public Progress PlayerProgress;
        public ItemInventory ItemInventory;
        public PlayerConfig Config;
    }

    [Serializable]
    public class Progress
    {
        public int CurrentXP;
        public int CurrentLevel;
        public EndlessProgress EndLess;
    }

    [Serializable]
    public class EndlessProgress
    {
        public int numberOfKilledEnemy;
    }

    [Serializable]
    public class ItemInventory
    {
        public List<ItemCollectedData> Items;

        /// <summary>
        /// The player's stack of that item, or null when the player never had one.
        /// </summary>
        public ItemCollectedData GetItemByType(ItemType type)
        {
            return Items.Find(item => item.Type == type);
        }
    }

    [Serializable]
    public class ItemCollectedData
    {
        public ItemType Type;
        public int Quantity;
    }

    [Serializable]
    public class PlayerConfig
    {
        public Language CurrentLanguage;
    }
}
