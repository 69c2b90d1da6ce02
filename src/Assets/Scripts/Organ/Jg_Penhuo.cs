/*
 * Sprays fire as a two-state machine driven by Update. In attack, the damage collider stays on
 * until time_Continued seconds pass, then it goes back to idle. In idle, the collider is off and
 * the interval timer runs, firing again only when the player is within 1 unit along z.
 */
using UnityEngine;

public class Jg_Penhuo : OrganBase
{
	public ParticleSystem eff;

	private Collider collider;

	[Header ("是否持续性喷火")]
	public bool ispen;

	[Header ("喷火的持续时间")]
	public float time_Continued = 3;

	[Header ("喷火的间隔时间")]
	public float time_interval = 3;

	private Type_penhuo state;

	public enum Type_penhuo
	{
		idle,
		attack
	}

	private BattlePlayer battlePlayer;

	public Animation anima;

	private float time;

	private int dir;

	public override void Init ()
	{
		base.Init ();
		ID = 13;
		transform.parent.parent.GetChild (0).GetChild (2).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
	}

	void Start ()
	{
		Init ();
		collider = GetComponent<Collider> ();
		battlePlayer = StageManager.Instance.GetPlayer ();
		eff.Stop ();

	}

	void Update ()
	{
		if (state == Type_penhuo.idle) {
			// While idle with the player over 1 unit away in z, the clip stops and the method
			// returns, so the interval timer pauses.
			if (Mathf.Abs (battlePlayer.transform.position.z - transform.position.z) > 1f) {
				anima.Stop ();
				return;
			}
		}
		switch (state) {
		case Type_penhuo.attack:
			collider.enabled = true;
			time += Time.deltaTime;
			if (time > time_Continued) {
				collider.enabled = false;
				eff.Stop ();
				time = 0;
				SetState (Type_penhuo.idle);
			}
			break;
		case Type_penhuo.idle:
			// With ispen set, a nearby player triggers fire at once, without waiting for the
			// interval or resetting the counter.
			if (ispen) {
				if (Mathf.Abs (battlePlayer.transform.position.z - transform.position.z) < 1f) {
					eff.Play ();
					SetState (Type_penhuo.attack);
					return;
				}
			}
			collider.enabled = false;
			time += Time.deltaTime;
			if (time > time_interval) {
				if (Mathf.Abs (battlePlayer.transform.position.z - transform.position.z) < 1f) {
					time = 0;
					eff.Play ();
					SetState (Type_penhuo.attack);
				}
			}
			break;
		}
	}

	public override void OrganActivationPlay ()
	{
		eff.Stop ();
	}

	public void OnTriggerEnter (Collider other)
	{
		BattlePlayer bear = other.GetComponent<BattlePlayer> ();
		if (bear == null) {
			return;
		}
		// The damage is entry 4 from DataOrgan, dealt to any entering collider that carries a
		// BattlePlayer.
		bear.UnAttack (DataOrgan.Instant.getAtk (4), bear.CheckHorizontal (transform));
	}

	public void SetState (Type_penhuo state)
	{
		// Repeat requests are ignored so the cross-fade is not restarted; the clip name comes from
		// the enum value, idle or attack.
		if (this.state == state) {
			return;
		}
		this.state = state;
		anima.CrossFade (state.ToString (), 0.1f);
	}
}
