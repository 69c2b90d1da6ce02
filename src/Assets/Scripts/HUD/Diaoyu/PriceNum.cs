/*
 * Displays GameData.jubaopen[index].zhongjiNum with digit sprites, once in Start, so later changes
 * to the value are not shown. Child 0 is never written; digits fill children 1 onward. Slots
 * beyond the digit count are hidden, and the object shifts right by half a digit width per hidden
 * slot from its starting local position.
 */
using UnityEngine;

public class PriceNum : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		price = GameData.jubaopen [this.index].zhongjiNum;
		childNum = transform.childCount;
		startPos = transform.localPosition;
		childSize = transform.GetChild (1).GetComponent<SpriteRenderer>().size.x;
		ChangeScore (price);
		ChangeFigureLength (price.ToString().Length);
		RefreshPosition (price.ToString().Length);

	}
	
	// Update is called once per frame
	void Update () {
	
		
	
	}

	void InitialPriceNum()
	{

	}

	void ChangeScore(int score)
	{
		
		for (int i = 0; i <score.ToString().Length; i++) {
			
			// For 305, children 1, 2 and 3 get NumSpritesObject[3], [0] and [5]; a negative value
			// makes int.Parse fail on "-".
			transform.GetChild(i+1).gameObject.GetComponent<SpriteRenderer>().sprite=NumSpritesObject[int.Parse(score.ToString().Substring(i,1))];
			
		}
		
	}
	void ChangeFigureLength(int length)
	{
		
		for (int i = childNum - 1; i > length; i--) {
			
			transform.GetChild(i).gameObject.SetActive(false);
			
		}
		
	}

	void RefreshPosition(int length)
	{
		
		transform.localPosition = startPos;
		for (int i = 0; i < childNum - 1 - length; i++) {
			
			transform.localPosition += new Vector3(childSize/2f,0,0);
			
		}
	}

	public Sprite[] NumSpritesObject;
	public int index;
	int childNum;
	Vector3 startPos;
	private int price;
	private float childSize;
}
