/*
 * Turns repeated player attacks into an opening bridge. Each hit by a PlayerAttack collider bumps
 * a counter, plays the pillar's attack clip, and sinks and turns the pillar a step. Once the
 * counter reaches time_Max, the pillar drops, the ring turns and the planks slide out; the box
 * collider is then disabled so no further hits count. Update falls back to the jingzhi clip
 * whenever attack is not playing.
 */
using UnityEngine;
using DG.Tweening;

public class Jg_Expansion_Bridge : OrganBase
{
	public Transform zhuzi;

	public ParticleSystem eff;

	public Transform[] muban;

	public Transform yuanhuan;

	public Type_Bridge type = Type_Bridge.zuo;

	public int time_Max;

	private BoxCollider box;

	public GameObject lu;

	private int time;

	public override void Init ()
	{
		base.Init ();
		ID = 17;
		transform.GetChild (0).GetChild (0).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
		zhuzi.transform.GetChild (1).GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
		yuanhuan.GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
		for (int i = 0; i < muban.Length; i++) {
			muban [i].GetComponent<Renderer> ().material.mainTexture = LoadTexture (GameBean.guanID, ID, 0);
		}
	}

	void Start ()
	{
		Init ();
		box = GetComponent<BoxCollider> ();
		animation = zhuzi.GetComponent<Animation> ();
		lu.SetActive (false);
	}

	void Update ()
	{
		if (!animation.IsPlaying ("attack")) {
			animation.CrossFade ("jingzhi");
		}
	}

	public void OnTriggerEnter (Collider other)
	{
		if (other.tag == MyData.Tag.PlayerAttack.ToString ()) {
			time++;
			animation.CrossFade ("attack");
			if (type == Type_Bridge.zuo) {
				// Each step is 1/time_Max of a unit, so time_Max must be above zero; with time_Max
				// 4, the third hit sinks the pillar to -0.75. The threshold is checked only when
				// this 0.5 s tween ends, and >= also catches extra hits landed during it.
				zhuzi.transform.DOLocalMoveY (-1f / time_Max * time, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
					if (time >= time_Max) {
						zhuzi.transform.DOLocalMoveY (-2f, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
							eff.gameObject.SetActive (false);
						});
						yuanhuan.DOLocalRotate (new Vector3 (0, 270, 0), 0.5f).SetEase (Ease.Linear);
						// This side uses two planks along x; plank 0 stops at 4.22, then carries
						// on to 8.83.
						muban [1].DOLocalMoveX (4.22f, 0.5f).SetEase (Ease.Linear);
						muban [0].DOLocalMoveX (4.22f, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
							muban [0].DOLocalMoveX (8.83f, 0.5f).SetEase (Ease.Linear);
						});
						time = 0;
						box.enabled = false;
					}
				});
			} else {
				zhuzi.transform.DOLocalMoveY (-1f / time_Max * time, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
					if (time >= time_Max) {
						zhuzi.transform.DOLocalMoveY (-2f, 1.5f).SetEase (Ease.Linear).OnComplete (delegate {
							eff.gameObject.SetActive (false);
						});
						yuanhuan.DOLocalRotate (new Vector3 (0, 270, 0), 1.5f).SetEase (Ease.Linear);
						if (type == Type_Bridge.zuo) {
							muban [2].DOLocalMoveZ (4.85f, 0.5f).SetEase (Ease.Linear);
							muban [1].DOLocalMoveZ (4.85f, 0.5f).SetEase (Ease.Linear);
							muban [0].DOLocalMoveZ (4.85f, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
								muban [2].DOLocalMoveZ (10.65f, 0.5f).SetEase (Ease.Linear);
								muban [1].DOLocalMoveZ (10.65f, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
									muban [2].DOLocalMoveZ (15.41f, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
										lu.SetActive (true);
									});
								});
							});
						} else if (type == Type_Bridge.you) {
							// All three planks move together to -4.85, then planks 1 and 2 go to
							// -10.65, then plank 2 alone goes to -15.41, fanning out along -z
							// before lu is shown.
							muban [2].DOLocalMoveZ (-4.85f, 0.5f).SetEase (Ease.Linear);
							muban [1].DOLocalMoveZ (-4.85f, 0.5f).SetEase (Ease.Linear);
							muban [0].DOLocalMoveZ (-4.85f, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
								muban [2].DOLocalMoveZ (-10.65f, 0.5f).SetEase (Ease.Linear);
								muban [1].DOLocalMoveZ (-10.65f, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
									muban [2].DOLocalMoveZ (-15.41f, 0.5f).SetEase (Ease.Linear).OnComplete (delegate {
										lu.SetActive (true);
									});
								});
							});
						}
						time = 0;
						box.enabled = false;
					}
				});
			}
			// This runs right after the tween starts, before any OnComplete resets the counter, so
			// the final hit still turns the pillar the full 180°; for example, with time_Max 4,
			// hit 3 turns it to 135°.
			zhuzi.transform.DOLocalRotate (new Vector3 (0, 180f / time_Max * time, 0), 0.5f).SetEase (Ease.Linear);
		}
	}
}
