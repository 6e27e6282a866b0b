using ApplicationCore.Singletons;
using UnityEngine;

namespace PlayerData
{
    /// <summary>
    /// Holds the player's data, read from the default player data file when the scene wakes.
    /// </summary>
    public class PlayerDataHandler : SingletonMonoBehaviour<PlayerDataHandler>
    {
        public PlayerSaveData Data;

        private void Awake()
        {
            TextAsset file = Resources.Load("PlayerData/Default") as TextAsset;
            Data = JsonUtility.FromJson<PlayerSaveData>(file.text);
        }
    }
}
