/*
 * Launches the player from a jump bed along a ballistic arc to targetTransform's position.
 * Entering the trigger pins the hidden player at startTransfrom while attack01 plays. setJump then
 * computes FixedJumpForce so that the arc under Gravity reaches targetPos after time seconds, and
 * hands the bed to the player. In the editor the same formula, taken from the bed's own position,
 * feeds a gizmo preview.
 */
using UnityEngine;
using System.Collections;
using System;

public class Organ_JumpBed : OrganBase
{
	public bool IsFixedPath { set; get; }

	private Animation m_animation;

	public Vector2 JumpForce;

	public float Gravity = 20;

	public Transform targetTransform;

	[Header("熊从炮口发射出的位置")]
	public Transform startTransfrom;

	[Header("跳跃时间")]
	public float time;

	[HideInInspector]
	public Vector3 FixedJumpForce;

	[Header("延迟跳跃时间0~1,越靠近1正常速度，越靠近0速度越慢")]
	[Range (0, 1)]
	public float waitTime = 0.5f;

	public ParticleSystem eff_xi;
	public ParticleSystem eff_attack;

	private Vector3[] samplePoint;		// 在Editor绘制抛物线时提供采样数据

	private Vector3 targetPos;

	private BattlePlayer bear;

	int i = 0;

	public override void Init ()
	{
		base.Init ();
		ID = 6;
		transform.GetChild (1).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
	}

	void Start ()
	{
		Init ();
		eff_xi.Stop ();
		eff_attack.Stop ();
		// Clamped because waitTime becomes the attack01 playback speed; values near 0 slow the
		// whole launch sequence.
		if (waitTime > 1) {
			waitTime = 1;
		}
		m_animation = gameObject.GetComponent<Animation> ();
		m_animation.CrossFade ("idle01");
		// Without a target, IsFixedPath stays false and targetPos keeps its default value, which
		// setJump still aims at.
		if (targetTransform != null) {
			IsFixedPath = true;

			targetPos = targetTransform.position;

			// 计算速度
			calcIdealSpeed ();

			// 采样绘制点
			sampleDrawPoint ();
		}
	}

	void OnDrawGizmos ()
	{
		// 在Scene中放置跳床时，targetTransform可能为null， 但又无法立马侦测到该变化
		if (!IsFixedPath && targetTransform != null) {
			IsFixedPath = true;

			targetPos = targetTransform.position;

			// 计算速度
			calcIdealSpeed ();

			// 采样绘制点
			sampleDrawPoint ();
		}
		if (IsFixedPath) {
			Gizmos.color = Color.blue;
			for (int i = 0; i < samplePoint.Length - 1; i++) {
				Gizmos.DrawLine (samplePoint [i], samplePoint [i + 1]);
			}
		}
	}

	void Update ()
	{
		if (bear == null && BattleManage.Instant.battleData.battleState == BattleState.Battle) {

			bear = StageManager.Instance.GetPlayer ();
			if (bear == null) {
				return;
			}
		}

	}

	void OnTriggerEnter (Collider other)
	{
		// i is 1 while a launch is running, so repeated triggers during the sequence are ignored;
		// setJump sets it back to 0 at its end.
		if (other.tag == MyData.Tag.Player.ToString () && i == 0
			&& bear.GetCurrentSkin ().FSM.CurrentStateName != U_STATE.JXZ) {
			BattlePlayer c = other.GetComponent<BattlePlayer> ();
			if (c == null) {
				return;
			}
			i = 1;
			StartCoroutine (SetFashe ());
		}
	}

	IEnumerator SetFashe ()
	{
		m_animation ["attack01"].speed = waitTime;
		m_animation.CrossFade ("attack01");
		while (true) {
			// Maps animation progress onto a 40-step scale: normalizedTime 0.15 gives 6 (player
			// hidden, suck effect), 0.18 gives 7 (switch to attack effect), 0.2 gives 8 (player
			// shown, loop ends).
			int frame = (int)(m_animation ["attack01"].normalizedTime * 40);
			if (frame <= 6) {
				bear.gameObject.SetActive (false);
				eff_xi.Play ();
			} else if (frame == 7) {
				eff_xi.Stop ();
				eff_attack.Play ();
			} else {
				bear.gameObject.SetActive (true);
				break;
			}
			// Repeated every frame so the hidden player stays pinned at the muzzle with its
			// CharacterController off, which keeps it from moving itself.
			bear.transform.position = new Vector3 (startTransfrom.position.x, startTransfrom.position.y, startTransfrom.position.z);
			bear.characterController.enabled = false;
			yield return null;
		}
		eff_attack.Stop ();

		Debug.Log ("发射熊gogogo！！！");
		Music.Instance ().playSound ("sg_game_paotongfashe");
		StartCoroutine (setJump (bear));
	}

	IEnumerator setJump (BattlePlayer bC)
	{
		InputManager.joystickStop ();
		bear.characterController.enabled = true;
		if (bC.GetWeapon () == 1) {
			((FalculaBear)bC.GetCurrentSkin ()).closeGZ_Hit ();
		}
		yield return 0;

		// Launch velocity comes from solving y(t) = y0 + vy·t − Gravity·t²/2 for y(time) = target,
		// giving vy = dy/time + Gravity·time/2. With start (0,0,0), target (10,4,0), time 2 and
		// Gravity 20, vx = 5 and vy = 2 + 20 = 22, and 22·2 − 10·4 = 4 reaches the target.
		float x = startTransfrom.position.x;
		float y = startTransfrom.position.y;
		float z = startTransfrom.position.z;
		float targetx = targetPos.x;
		float targety = targetPos.y;
		float targetz = targetPos.z;

		// x位移
		FixedJumpForce.x = (targetx - x) / time;
		// z位移
		FixedJumpForce.z = (targetz - z) / time;
		// Gravity * time * 0.5f = g * t * 0.5f   竖直方向位移
		FixedJumpForce.y = (targety - y) / time - time * (-Gravity) / 2;

		bC.OnEnterJumpbed (this);
		if (m_animation != null) {
			m_animation.Play ();
		}
		yield return 0;
		InputManager.joystickPlay ();
		i = 0;
	}

	// 预计计算速度，当Player靠近时才精确修正X-Z轴方向的速度
	private void calcIdealSpeed ()
	{
		// Measures from the bed itself, so the preview starts at the bed, while the real launch in
		// setJump starts from startTransfrom.
		float x = transform.position.x;
		float y = transform.position.y;
		float z = transform.position.z;

		float targetx = targetPos.x;
		float targety = targetPos.y;
		float targetz = targetPos.z;

		// x位移
		FixedJumpForce.x = (targetx - x) / time;
		// z位移
		FixedJumpForce.z = (targetz - z) / time;
		// Gravity * time * 0.5f = g * t * 0.5f   竖直方向位移
		FixedJumpForce.y = (targety - y) / time - time * (-Gravity) / 2;
	}

	// 采样11个绘制点
	private void sampleDrawPoint ()
	{
		samplePoint = new Vector3[11];
		for (int i = 0; i < 10; i++) {

			Vector3 p = new Vector3 ();
			// Samples t = 0, 0.1·time, …, 0.9·time with the launch's motion equation; index 10 is
			// set to targetPos directly, the point the equation reaches at t = time.
			float during = time * i * 0.1f;

			p.x = transform.position.x + FixedJumpForce.x * during;
			p.y = transform.position.y + FixedJumpForce.y * during - 0.5f * Gravity * during * during;
			p.z = 0;

			p.z = transform.position.z + FixedJumpForce.z * during;

			samplePoint [i] = p;
		}
		samplePoint [10] = targetPos;
	}

	// 根据 Player的实际位置修正X和Z坐标的速度
	private void calcRealSpeed (Collider collider)
	{
		float x = collider.transform.position.x;
		float y = collider.transform.position.y;
		float z = collider.transform.position.z;

		float targetx = targetPos.x;
		float targety = targetPos.y;
		float targetz = targetPos.z;

		// x位移
		FixedJumpForce.x = (targetx - x) / time;
		// z位移
		FixedJumpForce.z = (targetz - z) / time;
		// Gravity * time * 0.5f = g * t * 0.5f   竖直方向位移
		FixedJumpForce.y = (targety - y) / time - time * (-Gravity) / 2;
	}
}
