/*
 * Animates a set of child fish models for a bite. ShangGou shows only the chosen child, starts the
 * water effect after 0.3 seconds and tweens upward. DropDown then waits a second, fades the effect
 * and tweens back down, and the stored callback hides every child when that tween ends. Start
 * hides all children and lowers the object by 0.3 once, so each bite begins from a hidden, lowered
 * state.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
public class FishCtr : MonoBehaviour {
	public static FishCtr instance;
    /// <summary>
    /// 索引
    /// </summary>
    protected int index;
    #region getter
    public static FishCtr Instance{
		get{ 
			if(instance!=null ){
				return instance;
			}else{
				return new FishCtr();
			}
		}
	}
	#endregion
    private DG.Tweening.TweenCallback initFish_CallBack;
    void Awake(){
		instance = this;
	}
	void Start () {
        // Cached so the closing tween in DropDown reuses one callback that hides all fish.
        initFish_CallBack = new DG.Tweening.TweenCallback(InitFishi);
        InitFishi();
        InitFishPosition();

    }
	void Update () {
	}


    #region ShangGou
    public virtual void ShangGou(int id)
    {
        ChooseFish(id);
        StartCoroutine(TimeDelayFunc(0.3f, delegate ()
        {
            DiaoYuGan.Instance.WaterEff();
        }));
        transform.DOLocalMoveY(transform.position.y + 0.3f,0.4f).SetEase(Ease.InOutCubic).OnComplete(delegate ()
        {
            StartCoroutine(DropDown());
        });
        
    }

    IEnumerator TimeDelayFunc(float time, McDelegateFunc func)
    {
        yield return new WaitForSeconds(time);
        func();
    }

    IEnumerator DropDown()
    {
        yield return new WaitForSeconds(1f);
        DiaoYuGan.Instance.WaterEffFade();
        transform.DOLocalMoveY(transform.position.y - 0.3f, 0.4f).SetEase(Ease.InOutCubic).OnComplete(initFish_CallBack);
    }


    #endregion

    /// <summary>
    /// Example: with four children and id 2, only child 2 stays active, while an id outside
    /// 0..childCount-1 hides them all.
    /// </summary>
    private void ChooseFish(int id)
    {

            for (int i = 0; i < transform.childCount; i++)
            {
                if (id != i)
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
                else
                {
                    transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        
    }


    private  void InitFishi()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    private void InitFishPosition()
    {
        transform.position -= new Vector3(0,0.3f,0);
    }
}
