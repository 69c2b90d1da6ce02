using UnityEngine;

public class ChooseLevelModleNumInitial : MonoBehaviour {

	public Sprite[] SpriteNum;

	private _mComponent thisComponent;

	// Use this for initialization
	void Start () {
	
		thisComponent._componemtSprite = transform.GetComponent<SpriteRenderer> ();

		// The sixth character of the parent's name must be a digit 0-9 indexing SpriteNum; a
		// shorter name or a non-digit throws.
		thisComponent._componemtSprite.sprite = SpriteNum [int.Parse (transform.parent.name.Substring (5, 1))];

	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

	private struct _mComponent
	{

		public SpriteRenderer _componemtSprite;

	}

}
