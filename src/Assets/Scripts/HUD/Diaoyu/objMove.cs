/*
 * On Start, slides the RectTransform into place with DOTween. For each axis whose start value is
 * non-zero, it snaps anchoredPosition on that axis to the start value and tweens it to the end
 * value over 0.5 seconds. A start of 0 leaves that axis alone, so 0 can't serve as a start
 * position.
 */
using UnityEngine;
using DG.Tweening;

public class objMove : MonoBehaviour {
	

	public float startX;
	public float endX;
	

	public float startY;
	public float endY;
	

	// Use this for initialization
	void Start () {
	
		moveX();
		moveY();
	}
	
	// Update is called once per frame
	void Update () {
		
		

	
	}
	
	public void moveX() {
		if (startX != 0) {
						// 顺向移动到出现位置
						this.rectTransform ().anchoredPosition = new Vector2 (startX, this.rectTransform ().anchoredPosition.y);

			this.rectTransform ().DOAnchorPosX(endX, 0.5f);
				}
		
	}
	public void moveY() {
		if (startY != 0) {
						this.rectTransform ().anchoredPosition = new Vector2 (this.rectTransform ().anchoredPosition.x, startY);
			this.rectTransform ().DOAnchorPosY (endY, 0.5f);
				}
		
	}
}
