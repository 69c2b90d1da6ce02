/*
 * Shows a two-digit number on a button by reading the sixth and seventh characters of the parent's
 * name as indices into SpriteNum: the first sets this object's sprite (tens), the second its first
 * child's sprite (units).
 */
using UnityEngine;


public class AssignNumForButton : MonoBehaviour {

	public Sprite[] SpriteNum;
	private _mComponemtSpriteNum SpriteNumComponent;
	

	// Use this for initialization
	void Start () {
		
		
		SpriteNumComponent.spriteTens = transform.GetComponent<SpriteRenderer> ();
		SpriteNumComponent.spriteUnits = transform.GetChild(0).GetComponent<SpriteRenderer> ();
		// For a name whose sixth and seventh characters are "0" and "7", tens shows SpriteNum[0]
		// and units shows SpriteNum[7]; a non-digit character makes int.Parse throw.
		SpriteNumComponent.spriteTens.sprite = SpriteNum[int.Parse(transform.parent.name.Substring(5,1))];
		SpriteNumComponent.spriteUnits.sprite = SpriteNum [int.Parse (transform.parent.name.Substring(6 , 1))];
	
	
	}
	
	// Update is called once per frame
	void Update () {
	

	
	}

	private struct _mComponemtSpriteNum
	{
	
		public SpriteRenderer spriteUnits;
		public SpriteRenderer spriteTens;
	
	}


}
