using System.Collections.Generic;
using UnityEngine;

namespace GlobalData
{
    /// <summary>
    /// Holds the level being played and knows where each level's files and Remote Config keys are.
    /// </summary>
    public class LevelDataHandler
    {
        private static LevelDataHandler instance;

        public static LevelDataHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LevelDataHandler();
                }
                return instance;
            }
        }

        public LevelData CurrentLevel { get; set; }

        /// <summary>
        /// Chapter 0 holds only the tutorial, map 0; chapters 1 and 2 hold ten maps each, maps 1 to 20.
        /// </summary>
        public static int GetMapIdByChapterAndLevel(int chapterId, int levelIndex)
        {
            return chapterId == 0 ? 0 : (chapterId - 1) * 10 + levelIndex + 1;
        }

        public static string GetConfigFileName(int mapId)
        {
            return "Levels/Map_" + mapId;
        }

        public static string GetWaveInfoFileName(int mapId, int waveId)
        {
            return "Levels/Map_" + mapId + "_Wave_" + waveId;
        }

        public static string GetConfigKeyNameFirebase(int mapId)
        {
            return "map_" + mapId + "_config";
        }

        public static string GetWaveInfoFirebaseKey(int mapId, int waveId)
        {
            return "map_" + mapId + "_wave_" + waveId;
        }

        /// <summary>
        /// A treasure level is one config file; any other level is its config file plus its wave
        /// files, numbered from 1.
        /// </summary>
        public static LevelData LoadLevel(int levelId)
        {
            if (LevelIDTypeChecker.GetType(levelId) == LevelIDType.Treasure)
            {
                TreasureLevelType type = (TreasureLevelType)(levelId - LevelIDTypeChecker.FirstTreasureID);
                return Read<LevelData>(Resources.Load(TreasureLevelDataFactory.GetLocalConfigFileName(type)));
            }

            LevelData level = Read<LevelData>(Resources.Load(GetConfigFileName(levelId)));
            List<WaveInfo> waves = new List<WaveInfo>();
            Object waveFile;
            while ((waveFile = Resources.Load(GetWaveInfoFileName(levelId, waves.Count + 1))) != null)
            {
                waves.Add(Read<WaveInfo>(waveFile));
            }
            level.ListInfoWave = waves.ToArray();
            return level;
        }

        private static T Read<T>(Object file)
        {
            return JsonUtility.FromJson<T>(((TextAsset)file).text);
        }
    }
}
