/*
 * Brings an enemy in diagonally from above the player and later keeps it hovering over them. Start
 * finds the player and runs a one-second entry tween, which then plays a child path tween. Four
 * seconds later a coroutine sets a flag, and from then on Update pins the enemy six units above
 * the player every frame.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class Enemy_ET : EnemyBase
{
    private BattlePlayer bear;

    private bool startFollow;

    void Start()
    {
        // The player is looked up only during battle; otherwise bear stays null and every position
        // falls back to the origin.
        if (bear == null && BattleManage.Instant.battleData.battleState == BattleState.Battle)
        {
            bear = StageManager.Instance.GetPlayer();
            if (bear == null)
            {
                // With no player, neither the entry tween nor the follow coroutine starts.
                return;
            }
        }
        FlyFromOutSide();
        StartCoroutine(FollowBear());
    }

    void Update()
    {
        if (startFollow)
        {
            transform.position = new Vector3(GetCurrentBearPosition().x, GetCurrentBearPosition().y + 6, GetCurrentBearPosition().z);
        }
    }

    void FlyFromOutSide()
    {
        // With the player at (0,0,0), the enemy starts at (10,10,0) and moves to (0,6,0).
        transform.position = new Vector3(GetCurrentBearPosition().x + 10, GetCurrentBearPosition().y + 10, GetCurrentBearPosition().z);
        transform.DOMove(new Vector3(GetCurrentBearPosition().x, GetCurrentBearPosition().y + 6, GetCurrentBearPosition().z), 1, false).OnComplete(() =>
        {
            GetComponentInChildren<DG.Tweening.DOTweenPath>().DOPlay();
        });
    }
    IEnumerator FollowBear()
    {
        yield return new WaitForSeconds(4);
        startFollow = true;
    }
    private Vector3 GetCurrentBearPosition()
    {
        if (bear != null)
        {
            return bear.transform.position;
        }
        return Vector3.zero;
    }
}
