/*
 * Shows a rank as a row of digit sprites under ParentNum, or a status sprite on weiShangBang when
 * there is no rank to show. Start caches the child count, the width of child 1 and the starting
 * position, and first shows the negative state. It then shows GameData.myWorldRank.rank+1 when
 * GameBean.upDataMyRank is set. FreshScore picks the layout by sign; for a positive value it
 * writes the digits, hides unused slots and re-centres the row. Other classes can reach it through
 * Instance once Start has run.
 */
using UnityEngine;

public class HonorStoneRank : MonoBehaviour {

	// Use this for initialization
	void Start () {

		Instance = this;
		childNum = ParentNum.transform.childCount;
		// Needs at least two children; every slot is taken to be as wide as child 1.
		childSize = ParentNum.transform.GetChild (1).GetComponent<SpriteRenderer> ().size.x;
		startPos = ParentNum.transform.position;
		length = score.ToString ().Length;
		FreshScore(-1);
		if (GameBean.upDataMyRank) {

			// A stored rank of 0 becomes 1, so it takes the positive branch, not the zero one.
			FreshScore (GameData.myWorldRank.rank+1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	

	}

	public void FreshScore(int score)
	{

	
		//当前没得荣耀石 
		if (score == 0 ) {
			for (int i = 0; i < ParentNum.childCount; i++) {
				if (i != 0) {
					ParentNum.GetChild (i).gameObject.SetActive (false);
				} else {
					ParentNum.GetChild (i).transform.localPosition=new Vector3(-0.217f,-0.15f,-0.05f);
				}
			}
			weiShangBang.SetActive(true);
			weiShangBang.gameObject.GetComponent<SpriteRenderer>().sprite = WeiShangBang;
			weiShangBang.transform.localPosition=new Vector3(0.167f,-0.144f,-0.05f);
		} else if (score < 0) {
			for (int i = 0; i < ParentNum.childCount; i++) {
				if (i != 0) {
					ParentNum.GetChild (i).gameObject.SetActive (false);
				} else {
					ParentNum.GetChild (i).transform.localPosition=new Vector3(-0.217f,-0.15f,-0.05f);
				}
			}
		if(GameBean.levelBean[0].starTiaozhan >1){

				weiShangBang.SetActive(true);

				}
		else{

				weiShangBang.SetActive(false);
				}
			weiShangBang.gameObject.GetComponent<SpriteRenderer>().sprite = WeiLianWang;
			weiShangBang.transform.localPosition=new Vector3(0.167f,-0.144f,-0.05f);
		} else if (score > 0) {
		
			weiShangBang.SetActive(false);
			for (int i = 0; i < ParentNum.childCount; i++) {
				if (i != 0) {
					// Re-enables every slot first, so slots hidden for a shorter earlier number
					// come back before ChangeFigure hides the surplus again.
					ParentNum.GetChild (i).gameObject.SetActive (true);
				}
			}

			ChangeScore (score);
			ChangeFigure (score.ToString().Length);
			RefreshPosition (score.ToString().Length);
		}
	}

	void TraverseChilds()
	{
	
		for (int i = 0; i < childNum; i++) {
		
			if (ParentNum.transform.GetChild(i).gameObject.activeInHierarchy) {
			
				runTimeActivedChildNum++;
			
			}
		
		}
	
	}

	/// <summary>
	/// Refreshs the position.
	/// </summary>
	void RefreshPosition()
	{

		ParentNum.transform.position += new Vector3 (childSize / 2f, 0, 0);

	}

	void RefreshPosition(int length)
	{
	
		ParentNum.transform.position = startPos;
		// Starts from startPos each time so shifts don't pile up; e.g. 6 children and 2 digits
		// give 3 half-width shifts, 1.5 widths to the right.
		for (int i = 0; i < childNum - 1 - length; i++) {
			
			ParentNum.transform.position += new Vector3(childSize/2f,0,0);
			
		}
	}

	void ChangeFigure(int length)
	{

		// Child 0 is kept; with 6 children and length 2, children 5, 4 and 3 are hidden.
		for (int i = childNum - 1; i > length; i--) {

			ParentNum.transform.GetChild(i).gameObject.SetActive(false);

		}

	}

	void ChangeScore(int score)
	{
	
		for (int i = 0; i < score.ToString().Length; i++) {
		
			ScoreNumbers[i].sprite = NumSprites[int.Parse(score.ToString().Substring(i,1))];
		
		}
	
	}

	void SimulateChangeFigure()
	{
		ParentNum.transform.GetChild (5 - downUbuttonTimes).gameObject.SetActive (false);
		downUbuttonTimes++;
	
	}

	public Transform ParentNum;

	public GameObject weiShangBang;

	public  Sprite[] NumSprites;

	public SpriteRenderer[] ScoreNumbers;

	int childNum;

	int runTimeActivedChildNum;

	int score = 10;

	float childSize;

	Vector3 startPos;

	int downUbuttonTimes;

	int length;

	public Sprite WeiLianWang;

	public Sprite WeiShangBang;

	public static HonorStoneRank Instance;

}
