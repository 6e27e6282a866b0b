using UnityEngine;

namespace Enemies
{
    /// <summary>
    /// An enemy walks to the attack target and hits it while in range; a player minion does the same
    /// to the nearest enemy.
    /// </summary>
    public class BaseEnemy : MonoBehaviour
    {
        public int id;
        public float hp;
        public float speed;
        public int damage;
        public float attackRange;
        public float attackInterval;

        private float currentHP;
        private float currentSpeed;
        private float nextAttackTime;
        private bool isPlayerMinion;

        /// <summary>
        /// Follows the renderer's visibility messages, so it stays false until one is sent.
        /// </summary>
        public bool IsVisible { get; private set; }

        /// <summary>
        /// Called on every spawn, since a pooled enemy comes back with its old state.
        /// </summary>
        public void Init(ScaledField scales, bool playerMinion)
        {
            currentHP = hp * scales.hpScale;
            currentSpeed = speed * scales.speedScale;
            transform.localScale = Vector3.one * scales.sizeScale;
            isPlayerMinion = playerMinion;
            nextAttackTime = 0;
            IsVisible = false;
        }

        public bool IsDead()
        {
            return currentHP <= 0;
        }

        private void OnBecameVisible()
        {
            IsVisible = true;
        }

        private void OnBecameInvisible()
        {
            IsVisible = false;
        }

        private void Update()
        {
            BaseEnemy enemy = isPlayerMinion ? NearestEnemy() : null;
            if (isPlayerMinion && enemy == null)
            {
                return;
            }
            AttackTarget attackTarget = MapManager.Instance.AttackTarget;
            Vector3 targetPosition = isPlayerMinion ? enemy.transform.position : attackTarget.transform.position;

            if (Vector3.Distance(transform.position, targetPosition) > attackRange)
            {
                transform.position = Vector3.MoveTowards(transform.position, targetPosition, currentSpeed * Time.deltaTime);
            }
            else if (Time.time >= nextAttackTime)
            {
                nextAttackTime = Time.time + attackInterval;
                if (isPlayerMinion)
                {
                    enemy.TakeDamage(damage);
                }
                else
                {
                    attackTarget.TakeDamage(damage);
                }
            }
        }

        private BaseEnemy NearestEnemy()
        {
            BaseEnemy nearest = null;
            foreach (BaseEnemy enemy in GameController.Instance.Enemies)
            {
                if (nearest == null || Vector3.Distance(transform.position, enemy.transform.position) < Vector3.Distance(transform.position, nearest.transform.position))
                {
                    nearest = enemy;
                }
            }
            return nearest;
        }

        /// <summary>
        /// At zero HP the enemy leaves the game's lists, a kill is counted for an enemy, and it goes
        /// back to the pool.
        /// </summary>
        public void TakeDamage(float amount)
        {
            if (IsDead())
            {
                return;
            }
            currentHP -= amount;
            if (!IsDead())
            {
                return;
            }
            if (isPlayerMinion)
            {
                GameController.Instance.PlayerMinions.Remove(this);
            }
            else
            {
                GameController.Instance.Enemies.Remove(this);
                GameController.Instance.OnKillEnemy(id);
            }
            gameObject.Recycle();
        }
    }
}
