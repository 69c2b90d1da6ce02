/*
 * Marks the win zone: the first time the player is on the ground inside this trigger, it puts the
 * current weapon's state machine into U_STATE.SL, cross-fades animationMen to "chuchang02" and
 * aligns the player with this object on x.
 */
using UnityEngine;

public class ShengliControl : MonoBehaviour
{
    public Animation animationMen;

    private BattlePlayer bear;

    private int i;

    // Use this for initialization
    private void Start()
    {
        bear = StageManager.Instance.GetPlayer();
    }

    private void OnTriggerStay(Collider collider)
    {
        if (!bear || collider.tag != MyData.Tag.Player.ToString())
        {
            return;
        }
        // Setting i to 1 latches this branch, so it runs only once even though OnTriggerStay fires
        // every physics step.
        if (bear.IsOnGround() && i == 0)
        {
            i = 1;
            bear.weapons[bear.curWeapon].FSM.ChangeState(U_STATE.SL);
            animationMen.CrossFade("chuchang02");

            // Only x is replaced; the player keeps its own y and z.
            bear.transform.position = new Vector3(transform.position.x, bear.transform.position.y,
                bear.transform.position.z);
        }
    }
}
