/*
 * Every 0.1 seconds, if fewer than limit enemies are followed, scans the GameController's enemy
 * list. It spawns an ArrowIndicatorController for each enemy that is active, not yet followed, not
 * visible and not within 5 units of a followed enemy. Each arrow gets a reference to this
 * controller so it can remove its enemy from listFollowingEnemies when it recycles itself, which
 * frees a slot.
 */
using System.Collections;
using System.Collections.Generic;

using ApplicationCore.Singletons;

using Enemies;

using UnityEngine;

public class EnemyIndicatorController : MonoBehaviour
{
    public ArrowIndicatorController arrowIndicatorPrefab;
    public int limit = 5;
    public List<BaseEnemy> listTarget = new List<BaseEnemy>();
    public List<BaseEnemy> listFollowingEnemies = new List<BaseEnemy>();
    private void Start()
    {
        StartCoroutine(UpdateEnemyIndicator());
    }

    private IEnumerator UpdateEnemyIndicator()
    {
        WaitForSeconds delay = new WaitForSeconds(0.1f);
        while (true)
        {
            yield return delay;

            // When the list is full the whole scan is skipped; slots open only when arrows remove
            // their enemies.
            if (listFollowingEnemies.Count >= limit)
            {
                continue;
            }

            // This shares the GameController's list reference rather than copying it.
            listTarget = SingletonMonoBehaviour<MapManager>.Instance.GameController.Enemies;
            if (listTarget == null || listTarget.Count <= 0)
            {
                continue;
            }

            // Unity's null overload also drops enemies whose objects have been destroyed.
            listFollowingEnemies.RemoveAll(item => item == null);
            // The loop walks from the end, so higher indices win the remaining slots. With limit
            // 5, three followed and candidates at indices 0 to 3, only indices 3 and 2 get arrows.
            for (int i = listTarget.Count - 1; i > -1; i--)
            {
                if (ShouldAddThisEnemyToFollowingList(listTarget[i]))
                {
                    // An arrow is spawned only while the list has room, so every arrow has its entry.
                    if (listFollowingEnemies.Count < limit)
                    {
                        SetArrowTarget(GetAvailableArrow(), listTarget[i]);
                        listFollowingEnemies.Add(listTarget[i]);
                    }
                }
            }
        }
    }

    private bool ShouldAddThisEnemyToFollowingList(BaseEnemy enemy)
    {
        if (enemy == null)
        {
            return false;
        }

        if (!enemy.gameObject.activeInHierarchy)
        {
            return false;
        }

        if (listFollowingEnemies.Contains(enemy))
        {
            return false;
        }

        // Enemies added earlier in the same pass count too, so two candidates within 5 units of
        // each other get only one arrow.
        if (IsCloseToAFollowedEnemy(enemy))
        {
            return false;
        }

        if (enemy.IsVisible)
        {
            return false;
        }

        return true;
    }

    private bool IsCloseToAFollowedEnemy(BaseEnemy enemy)
    {
        if (listFollowingEnemies.Count == 0)
        {
            return false;
        }

        float distanceThreshold = 5f;
        for (int i = 0; i < listFollowingEnemies.Count; i++)
        {
            if (Vector3.Distance(enemy.transform.position, listFollowingEnemies[i].transform.position) < distanceThreshold)
            {
                return true;
            }
        }

        return false;
    }

    private void SetArrowTarget(ArrowIndicatorController arrow, BaseEnemy enemy)
    {
        arrow.FollowTarget(enemy);
    }

    private ArrowIndicatorController GetAvailableArrow()
    {
        ArrowIndicatorController arrow = arrowIndicatorPrefab.Spawn(transform, transform.position);
        // After parenting, the arrow is placed at this controller's origin, whatever position
        // Spawn applied.
        arrow.transform.localPosition = Vector3.zero;
        //Ẩn bớt đi mũi tên (thu nhỏ kích thước giảm khéo mũi tên bớt to)
        arrow.transform.localScale = Vector3.one / 2;
        arrow.enemyIndicatorController = this;
        arrow.gameObject.SetActive(true);
        return arrow;
    }
}
