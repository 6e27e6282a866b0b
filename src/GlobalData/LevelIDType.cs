namespace GlobalData
{
    public enum LevelIDType
    {
        Normal,
        Treasure,
        Endless
    }

    /// <summary>
    /// Tells a level's kind from its id: maps below 1000, treasure levels from 1000, endless from 2000.
    /// </summary>
    public static class LevelIDTypeChecker
    {
        public const int FirstTreasureID = 1000;
        public const int FirstEndlessID = 2000;

        public static LevelIDType GetType(int id)
        {
            if (id >= FirstEndlessID)
            {
                return LevelIDType.Endless;
            }
            return id >= FirstTreasureID ? LevelIDType.Treasure : LevelIDType.Normal;
        }
    }
}
