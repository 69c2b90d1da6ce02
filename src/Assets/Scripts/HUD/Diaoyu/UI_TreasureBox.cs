/*
 * Sets the BoxState integer on the first Animator found on this object or its children; pressing
 * keys 0, 1 and 2 sets 0, 1 and -1. PathManager holds Resources paths for three box prefabs.
 */
using UnityEngine;

public class UI_TreasureBox : MonoBehaviour {
        private Animator theAnimator;
	// Use this for initialization
	void Start () {
		theAnimator = GetComponentInChildren<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Alpha0))
        {
            SetBoxState(0);
        }


        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            SetBoxState(1);
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            SetBoxState(-1);
        }

	}
	public void SetBoxState(int index){
		// Lets callers set the state before Start has run by looking up the Animator first.
		if(theAnimator==null){
			Start();
			theAnimator.SetInteger("BoxState",index);
		}else{
			theAnimator.SetInteger("BoxState",index);
		}
	}
}
public static class PathManager
{
	     public   static string woodBox="Prefabs/UI/Box/UI_WoodBox";
        public   static string silverBox="Prefabs/UI/Box/UI_SilverBox";
        public   static string  goldBox="Prefabs/UI/Box/UI_GoldBox";
}
