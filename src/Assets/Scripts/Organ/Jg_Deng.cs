/*
 * Moves the object to local y Target and back forever. If rota is nonzero, it keeps turning it by
 * rota degrees about y every 0.5 seconds, with Rota chained from its own completion.
 */
using UnityEngine;
using DG.Tweening;

public class Jg_Deng : MonoBehaviour
{
	[Header ("目标点的位置")]
	public float Target;

	[Header ("走完路程的时间")]
	public float time = 1;

	[Header ("旋转的幅度")]
	public float rota = 5;


	void Start ()
	{
		transform.DOLocalMoveY (Target, time).SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo);
		if (rota == 0) {
			return;
		}
		Rota ();
	}

	void Rota ()
	{
		// The target is read anew each step, so from y 90 with rota 5 the next tween aims at 95.
		transform.DOLocalRotate (new Vector3 (0, transform.rotation.eulerAngles.y + rota, 0), 0.5f).SetEase (Ease.Linear).OnComplete (Rota);
	}
}
