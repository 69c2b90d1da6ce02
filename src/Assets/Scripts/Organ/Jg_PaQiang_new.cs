/*
 * Starts wall climbing when the player enters this trigger moving toward the wall's side (you with
 * direction 1, zuo with -1) while jumping or already climbing. It then hands the wall to the
 * player, zeroes movement, plays the climb sound and switches to the PQ state. Init textures every
 * child of the parent's first child.
 */
using UnityEngine;

public class Jg_PaQiang_new : OrganBase
{
	//动物爬墙的类型：左、右
	public Type_qiang type = Type_qiang.you;

	private BattlePlayer battlePlayer;

	public enum Type_qiang
	{
		zuo,
		you
	}

	public override void Init ()
	{
		base.Init ();
		ID = 12;
		for (int i = 0; i < transform.parent.GetChild (0).childCount; i++) {
			transform.parent.GetChild (0).GetChild (i).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
		}
	}

	void Start ()
	{
		Init ();
		battlePlayer = StageManager.Instance.GetPlayer ();
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == MyData.Tag.Player.ToString ()) {
			if (type == Type_qiang.you && battlePlayer.GetDirection () == 1 || type == Type_qiang.zuo && battlePlayer.GetDirection () == -1) {
				if (battlePlayer.GetCurrentSkin ().FSM.CurrentStateName == U_STATE.JUMP || battlePlayer.GetCurrentSkin ().FSM.CurrentStateName == U_STATE.PQ) {
					battlePlayer.OnClimbWall (this);
					battlePlayer.moveDirection = new Vector3 (0, 0, 0);
					Music.Instance ().playSound ("sg_game_paqiang");
					battlePlayer.GetCurrentSkin ().FSM.ChangeState (U_STATE.PQ);
				}
			}
		}
	}
}
