/*
 * Launches a player who enters its trigger. If a target transform is set, it works out a velocity
 * that carries the player to that point in `time` seconds and locks the player to this bed;
 * otherwise it applies the fixed jumpforce. A small idle/attack state machine plays the bounce
 * clip and goes back to idle when the clip ends.
 */
using UnityEngine;

public class JumpBedControl : OrganBase
{



	public enum State
	{
		idle,
		attack
	}

    public Transform targettransform;

    private Vector3 targetPos;

    [HideInInspector]
    public Vector2 targetforce;

    public Vector2 jumpforce = new Vector2(0f,7f);

    public float time = 2f;

	private State state;

	public override void Init ()
	{
	    base.Init();

	    ID = 8;

      animation.transform.GetChild(1).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID,ID,0);
    }

	private void Awake ()
	{
		// Cached in Awake so that Init, which Start calls, can reach the renderer on the
		// animation's child.
		animation = GetComponentInChildren<Animation>();
	}

	private void Start ()
	{
	    Init();

		// state already defaults to idle, so this call returns early and no crossfade runs.
		Setstate(State.idle);

	    if (targettransform!=null)
	    {

	        // The target is read once here, so moving targettransform later does not change where
	        // the player is sent.
	        targetPos = targettransform.position;
 
	    }
    }

	private void Update ()
	{
        switch (state)
        {
          
            case State.attack:
                if(!animation.isPlaying)
                {
                    Setstate(State.idle);
                }
                break;

            case State.idle:
               
                break;
        }
	}


    private void Sudu()
    {
       
        targetforce.x = (targetPos.x - transform.position.x) /time;
        targetforce.y = (targetPos.y - transform.position.y) /time;

    }

	private void OnTriggerEnter (Collider collider)
	{
	    BattlePlayer battlePlayer = collider.GetComponent<BattlePlayer>();
	    if (!battlePlayer)
        {
            return;
        }


        

            Setstate(State.attack);

	    Music.Instance().playSound("sg_tanchuang");

            battlePlayer.GetCurrentSkin().FSM.ChangeState(U_STATE.JUMP);

	    if (targettransform!=null)
	    {

            InputManager.joystickStop();

            targetforce.x = (targetPos.x - battlePlayer.transform.position.x)  / time;
                // Example: target 6 above the player, time 2, gravity 20 gives 6/2 + 2*20/2 = 23.
                // If gravity is a positive downward acceleration, this is the launch speed that
                // reaches the target height after time seconds.
                targetforce.y=(targetPos.y - battlePlayer.transform.position.y)  / time-time*-battlePlayer.gravity/2; 

            battlePlayer.moveDirection.x=targetforce.x;
            battlePlayer.moveDirection.y=targetforce.y;

	        battlePlayer.Locking(this);


	        InputManager.joystickPlay();
        }
        else
        {

            battlePlayer.moveDirection.x = jumpforce.x;
            battlePlayer.moveDirection.y = jumpforce.y;
        }

        
	}

	private void Setstate (State state)
	{
		if (this.state == state)
		{
			return;
		}
		this.state = state;
		if ((bool)animation)
		
		{

			// The clip names must match the enum names ("idle", "attack").
			animation.CrossFade(state.ToString(), 0.1f);
		}
	}
}
