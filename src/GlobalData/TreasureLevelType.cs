namespace GlobalData
{
    /// <summary>
    /// A treasure level's kind; its level id is FirstTreasureID plus the kind.
    /// </summary>
    public enum TreasureLevelType
    {
        None,
        Gold
    }

    public static class TreasureLevelDataFactory
    {
        public static string GetFirebaseKey(TreasureLevelType type)
        {
            return "treasure_" + type.ToString().ToLowerInvariant() + "_config";
        }

        public static string GetLocalConfigFileName(TreasureLevelType type)
        {
            return "Levels/Treasure_" + type;
        }
    }
}
