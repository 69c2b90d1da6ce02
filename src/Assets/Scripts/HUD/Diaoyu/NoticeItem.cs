/*
 * Turns one NoticeData into a rich-text line and an optional icon. Start clears the text and hides
 * the icon, so InitItem must run after Start or its output is wiped. Ids -1 and -2 show fixed
 * messages, and ids 3, 4, 5 and 9 show the time and count without an icon. Every other id shows
 * the icon with the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeItem : MonoBehaviour {

	public UnityEngine.UI.Image sprite;
	public UnityEngine.UI.Text info;
	// Use this for initialization
	void Start () {
		
		info.text = null;
		sprite.gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void InitItem(NoticeData data){
	
		if (data.id == -1) {
			sprite.gameObject.SetActive (false);
			// The color tags only render when rich text is enabled on the Text component.
			info.text = "<color=#FFFFFFFF>" + data.time + "</color><color=#00FF00FF>获得</color>谢谢参与" ;
		
		
		
		
		} else if (data.id == -2) {	sprite.gameObject.SetActive (false);
			info.text = "<color=#FFFFFFFF>" + data.time + "</color><color=#00FF00FF>获得</color>再来一次" ;
			
			
			
			
		} else if (data.id == 3 || data.id == 4 || data.id == 5 || data.id==9) {
			sprite.gameObject.SetActive (false);
			info.text = "<color=#FFFFFFFF>" + data.time + "</color><color=#00FF00FF>获得      </color><color=#D07600FF>x" + data.count + "</color>";
			
			
			
			
		}	else {
	
		sprite.gameObject.SetActive (true);
		info.text = "<color=#FFFFFFFF>" + data.time + "</color><color=#00FF00FF>获得      </color><color=#D07600FF>x" + data.count + "</color>";
		
		
		// These checks are independent; an id with no match here, such as 6, keeps whatever
		// overrideSprite the Image already had. Resources.Load returns null for a missing path,
		// which leaves no override.
		if(data.id == 0){
		
		
			sprite.overrideSprite=(Sprite)Resources.Load("Sprites/Notice/jinbi",typeof(Sprite));
		}
		if(data.id == 1){
		
			sprite.overrideSprite=(Sprite)Resources.Load("Sprites/Notice/zuanshi",typeof(Sprite));
		}
		
		if(data.id == 2){
			sprite.overrideSprite=(Sprite)Resources.Load("Sprites/Notice/tili",typeof(Sprite));

		}
		if(data.id == 7){
			sprite.overrideSprite=(Sprite)Resources.Load("Sprites/Notice/yuer",typeof(Sprite));

		}
		if(data.id == 8){
			sprite.overrideSprite=(Sprite)Resources.Load("Sprites/Notice/choujiangjuan",typeof(Sprite));

		}

		if(data.id == 10){
			sprite.overrideSprite=(Sprite)Resources.Load("Sprites/Notice/icon9",typeof(Sprite));
			
		}

		if(data.id == 11){
			sprite.overrideSprite=(Sprite)Resources.Load("Sprites/Notice/icon10",typeof(Sprite));
			
		}

		if(data.id == 12){
			sprite.overrideSprite=(Sprite)Resources.Load("Sprites/Notice/icon11",typeof(Sprite));
			
		}


	
		}
	}
}
