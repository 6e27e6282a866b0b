/*
 * Spawns enemies and minions from pooled prefabs, picking each prefab by id, and registers every
 * spawned one in GameController's lists.
 */
using System;
using UnityEngine;

namespace Enemies
{
    /// <summary>
    /// Spawns enemies and player minions from the pooled prefab of their id.
    /// </summary>
    public class EnemyFactory : MonoBehaviour
    {
        public BaseEnemy[] enemyPrefabs;
        /// <summary>
        /// PoolEnemy creates this many instances for each prefab.
        /// </summary>
        public int poolSize = 5;

        public void PoolEnemy()
        {
            foreach (BaseEnemy prefab in enemyPrefabs)
            {
                prefab.CreatePool(poolSize);
            }
        }

        public BaseEnemy SpawnEnemy(int id, ScaledField scales, int gateID)
        {
            // gateID indexes spawnGates, and the enemy starts at that gate's world position.
            Transform gate = MapManager.Instance.PathsNoisesController.spawnGates[gateID];
            BaseEnemy enemy = Spawn(id, gate.position, scales, false);
            GameController.Instance.Enemies.Add(enemy);
            return enemy;
        }

        public BaseEnemy SpawnPlayerMinion(int id, Vector3 pos)
        {
            // Minions are never scaled: HP, speed and size stay at their base values.
            BaseEnemy minion = Spawn(id, pos, new ScaledField(1, 1, 1), true);
            GameController.Instance.PlayerMinions.Add(minion);
            return minion;
        }

        private BaseEnemy Spawn(int id, Vector3 position, ScaledField scales, bool playerMinion)
        {
            // Array.Find returns null when no prefab has the id.
            BaseEnemy prefab = Array.Find(enemyPrefabs, e => e.id == id);
            BaseEnemy enemy = prefab.Spawn(transform, position);
            // Init runs after every spawn, because a pooled enemy comes back with its old HP and
            // state.
            enemy.Init(scales, playerMinion);
            return enemy;
        }
    }
}
