using System;

namespace GlobalData
{
    /// <summary>
    /// One level: its id, countdown seconds (0 for none), timeline file and waves.
    /// </summary>
    [Serializable]
    public class LevelData
    {
        public int ID;
        public int TimeMap;
        public string Timeline;
        public WaveInfo[] ListInfoWave;
    }

    /// <summary>
    /// One wave: the arrays are parallel, an entry each for a kind of enemy.
    /// </summary>
    [Serializable]
    public class WaveInfo
    {
        public int[] enemyIDs;
        public int[] numbers;
        public float[] spawnTimeValues;
        public float[] hpScales;
        public float[] speedScales;
        public float[] sizeScales;
        public int[] spawningGates;
    }
}
