/*
 * When stomped, the pig keeps patrolling with its eye hidden. Once timer reaches two seconds, the
 * eye returns and it runs.
 */
using UnityEngine;

public partial class Enemy_Pig
{
    //被踩后继续巡逻两秒 期间看不到玩家
    private void DoBearOnTheHead()
    {
        timer += Time.deltaTime;
        move();
        pigEye.gameObject.SetActive(false);
        if (timer >= 2.0f)
        {
            pigEye.gameObject.SetActive(true);
            SetBState(BehaviourState.B_Run);
        }
    }
}
