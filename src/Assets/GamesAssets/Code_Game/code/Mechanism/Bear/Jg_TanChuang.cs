/*
 * Launches the player along a ballistic arc that lands on targetTransform after time seconds.
 * calcIdealSpeed solves the launch velocity from the pad, and sampleDrawPoint turns it into points
 * that OnDrawGizmos draws as a preview. When the player enters the trigger, setJump recomputes the
 * velocity from the player's own position and passes the pad to OnEnterJumpbed. Update caches the
 * player once the battle starts, and the trigger handlers swap between the idle and trigger
 * effects.
 */
using UnityEngine;
using System.Collections;

public class Jg_TanChuang : MonoBehaviour {	
	public Vector2 JumpForce;

    [Header("跳跃时间")]
    public float time;
	/// <summary>
	/// Launch velocity per axis. calcIdealSpeed writes it for the preview, and setJump overwrites
	/// it for each real jump.
	/// </summary>
	[HideInInspector]
	public Vector3 FixedJumpForce;
    private Vector3 targetPos;

    Vector3[] samplePoint;

    public ParticleSystem eff_idle;
    public ParticleSystem eff_chufa;

    public bool IsFixedPath
    {
        get;
        set;
    }

    public Transform targetTransform;

    BattlePlayer bear;
    void Start()
    {
        
        if (targetTransform != null)
        {
            IsFixedPath = true;
            targetPos = targetTransform.position;
            calcIdealSpeed();
            sampleDrawPoint();
        }

    }

    void OnDrawGizmos()
    {
        // Lets the preview appear in the editor before Start has run.
        if (IsFixedPath == false)
        {
            if (targetTransform != null)
            {
                IsFixedPath = true;
                targetPos = targetTransform.position;
                calcIdealSpeed();
                sampleDrawPoint();
            }
        }
        if (IsFixedPath)
        {
            Gizmos.color = Color.blue;
            for (int i = 0; i < samplePoint.Length - 1;i++ )
            {
                Gizmos.DrawLine(samplePoint[i], samplePoint[i + 1]);
            }
        }
    }
    
    void Update()
    {
        if (bear == null&&BattleManage.Instant.battleData.battleState==BattleState.Battle)
        {
            bear = StageManager.Instance.GetPlayer();
            if (bear == null)
            {
                return;
            }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString()&&bear.GetCurrentSkin().FSM.CurrentStateName!=U_STATE.JXZ)
        {
            BattlePlayer bC=other.GetComponent<BattlePlayer>();
            if (bC==null)
            {
                return;
            }
            eff_chufa.Play();
            eff_idle.Stop();
            StartCoroutine(setJump(bear));    
        }
    }
    void OnTriggerExit(Collider other){
        if(other.tag ==MyData.Tag.Player.ToString()&&bear.GetCurrentSkin().FSM.CurrentStateName!=U_STATE.JXZ){
            eff_idle.Play();           
        }
    }

    IEnumerator setJump(BattlePlayer bC)
    {
        // The joystick stays stopped for two frames around the launch: one before the position is
        // read and one after OnEnterJumpbed.
        InputManager.joystickStop();
        if (bC.GetWeapon() == 1)
        {
            ((FalculaBear)bC.GetCurrentSkin()).closeGZ_Hit();
        }
        yield return null;
        float x = bC.transform.position.x;
        float y = bC.transform.position.y;
        float z = bC.transform.position.z;
        float targetx = targetPos.x;
        float targety = targetPos.y;
        float targetz = targetPos.z;
        FixedJumpForce.x = (targetx - x) / time;
        FixedJumpForce.z = (targetz - z) / time;
        // Vertical speed adds Gravity*time/2 to cover the fall. With dy 2, time 1 and Gravity 20,
        // vy is 2+10=12, and 12*1-0.5*20*1 ends the arc exactly 2 higher.
        FixedJumpForce.y = (targety - y) / time - time * (-Gravity / 2);
        // FixedJumpForce is set just before this call, so the pad handed over already carries the
        // velocity for the player's current position.
        bC.OnEnterJumpbed(this);
        yield return null;
        InputManager.joystickPlay();
    }
	
	void calcIdealSpeed()
	{
		float x = transform.position.x;
		float y = transform.position.y;

        float z= transform.position.z;
		float targetx = targetPos.x;
		float targety = targetPos.y;

        float targetz = targetPos.z;
        
        FixedJumpForce.x = (targetx - x) / time;

        FixedJumpForce.y = (targety - y) / time - time * (-Gravity / 2);

        FixedJumpForce.z = (targetz - z) / time;

	}
    
    void sampleDrawPoint()
    {
        samplePoint = new Vector3[11];
        // Points 0 to 9 sample t from 0 to 0.9*time; the eleventh is set to targetPos so the drawn
        // line ends on the target.
        for (int i = 0; i < 10; i++)
        {
            Vector3 p;
            p = new Vector3();
            float t = time * i * 0.1f;
            p.x = transform.position.x + FixedJumpForce.x * t;
            p.y = transform.position.y + FixedJumpForce.y * t - 0.5f * Gravity * t * t;
            p.z = 0;
            p.z = transform.position.z + FixedJumpForce.z * t;

            samplePoint[i] = p;
        }
        samplePoint[10] = targetPos;
    }

    void calcRealSpeed(Collider collider)
    {
        float targetx = targetPos.x;
        float targety = targetPos.y;
        float targetz = targetPos.z;
        float x = collider.transform.position.x;
        float y = collider.transform.position.y;
        float z = collider.transform.position.z;
        FixedJumpForce.x = (targetx - x) / time;
        FixedJumpForce.z = (targetz - z) / time;
        FixedJumpForce.y = (targety - y) / time - time * (-Gravity / 2);
    }
    public float Gravity=20;

}
