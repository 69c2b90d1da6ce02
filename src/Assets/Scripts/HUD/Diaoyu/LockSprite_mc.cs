/*
 * On Start, reads one progress value chosen by type and switches between this object and
 * lockedSprites. Below 1 shows this object and hides lockedSprites; otherwise it does the reverse.
 * Types 1 to 4 read levelBean[3].star, levelBean[2].star, levelBean[0].starTiaozhan and
 * levelBean[0].star; any other type changes nothing.
 */
using UnityEngine;

public class LockSprite_mc : MonoBehaviour {

	public GameObject lockedSprites;
	public int type;
	
	// Use this for initialization
	void Start () {

		switch(type){
		
		//1钓鱼
		case 1:
			Debug.Log("<color=yellow>钓鱼==</color>"+GameBean.levelBean[3].star);
				if(GameBean.levelBean[3].star<1){
				lockedSprites.SetActive(false);
				gameObject.SetActive(true);
			}
			else{
				lockedSprites.SetActive(true);
				// The check runs once; Start is not repeated if the object is re-enabled later, so
				// a later change in the value isn't picked up.
				gameObject.SetActive(false);
			}

			break;
		//2宝物库
		case 2:
			Debug.Log("<color=yellow>宝物库==</color>"+GameBean.levelBean[2].star);
			if(GameBean.levelBean[2].star<1){
				lockedSprites.SetActive(false);
				gameObject.SetActive(true);
			}
			else{
				lockedSprites.SetActive(true);
				gameObject.SetActive(false);
			}
			break;
			//3荣耀石
		case 3:
			Debug.Log("<color=yellow>荣耀石==</color>"+GameBean.levelBean[0].starTiaozhan);
			if(GameBean.levelBean[0].starTiaozhan<1){
				lockedSprites.SetActive(false);
				gameObject.SetActive(true);
			}
			else{
				lockedSprites.SetActive(true);
				gameObject.SetActive(false);
			}
			
			break;
		//4锻造室
		case 4:
			Debug.Log("<color=yellow>锻造室==</color>"+GameBean.levelBean[0].star);
			if(GameBean.levelBean[0].star<1){
				lockedSprites.SetActive(false);
				gameObject.SetActive(true);
			}
			else{
				lockedSprites.SetActive(true);
				gameObject.SetActive(false);
			}
			
			break;
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

}
