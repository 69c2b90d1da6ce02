/*
 * Launches the player from a cannon to targetTransfrom. On entering the trigger the player jumps
 * and gets a starting velocity that lands it at the target after time seconds, and it is
 * registered with LockingPao until it leaves. Start also hands the cannon's Animation to the
 * player, and Update keeps that animation on idle01 whenever attack01 is not playing.
 */
using UnityEngine;
using System.Collections;

public class Jiguan_Dapao : MonoBehaviour {
    private BattlePlayer bear;
    public Transform targetTransfrom;
    private Vector3 targetpos;
    [HideInInspector]
    public Vector3 tarforce;
    [Header("熊从炮筒的位置飞向目标位置所需的时间")]
    public float time = 2f;
    private void Awake()
    {
        bear = StageManager.Instance.GetPlayer();
    }
    // Use this for initialization
    void Start () {
        bear = StageManager.Instance.GetPlayer();
        bear.dapao_animation = GetComponent<Animation>();
        if(targetTransfrom!=null)
        {
            // The target position is read once here, so moving targetTransfrom later does not
            // change the trajectory.
            targetpos = targetTransfrom.position; 
            Debug.Log(targetpos);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // This runs every frame, so the cannon goes back to idle01 as soon as attack01 stops,
        // wherever attack01 was started.
        if(!bear.dapao_animation.IsPlaying(ActionStatePao.attack01.ToString()))
        {
            bear.dapao_animation.CrossFade(ActionStatePao.idle01.ToString());
            return;
        }
	}

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            bear.GetCurrentSkin().FSM.ChangeState(U_STATE.JUMP);


            if (targetTransfrom != null)
            {

                tarforce.x = (targetpos.x - bear.transform.position.x) / time;
                // Adds gravity*time/2 so that under constant downward gravity of this size the arc
                // still ends at the target. For example, a rise of 4 with time 2 and gravity 10
                // gives 4/2 + 10*2/2 = 12.
                tarforce.y = (targetpos.y - bear.transform.position.y) / time - (-bear.gravity * time / 2);
                tarforce.z= (targetpos.z - bear.transform.position.z) / time;

                bear.moveDirection = new Vector3(tarforce.x, tarforce.y, tarforce.z);


                bear.LockingPao(this);
            }
        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            // Clears the lock so the player is no longer tied to this cannon once it leaves the
            // trigger.
            bear.LockingPao(null);
        }
    }

    IEnumerator Waitdapao()
    {
        yield return new WaitForSeconds(1f);
    }

}
