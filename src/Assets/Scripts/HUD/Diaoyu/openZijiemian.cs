/*
 * Pops this RectTransform open on Start: it snaps to full size when GameHUDControl.Instance exists
 * and otherwise bounces up from zero over 0.3 s. closeObj shrinks it, then destroys the parent.
 */
using UnityEngine;
using DG.Tweening;

public class openZijiemian : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		openObj();
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	public void openObj(){
		this.rectTransform().localScale = Vector3.zero;
		if(GameHUDControl.Instance!=null){
		this.rectTransform().localScale =Vector3.one;

			}
		else{
		this.rectTransform().DOScale(1, 0.3f).SetEase(Ease.OutBounce).OnComplete(() =>{ 
			// timeScale is zeroed only after the tween ends; DOTween runs on scaled time by
			// default, so setting it earlier would stall the tween.
			if(transform.parent.name.Equals("pausePanel(Clone)")){Time.timeScale=0;}} );
			}
	}
	public void closeObj(){
		this.rectTransform().DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeObj1);
	}
	void closeObj1(){
		Destroy (transform.parent.gameObject);
	}
	

}
