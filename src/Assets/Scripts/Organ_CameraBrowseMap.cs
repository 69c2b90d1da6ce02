/*
 * Plays a camera fly-through along the DOTweenPath on the first child. PathPlay restarts the
 * tween, aims the camera at the path object, shows item_niao and sets the HUD pause to 1.
 * pathFinish runs pathOver, which after timed waits restores the normal camera, hides item_niao
 * and resets the HUD. isPathPlay is true between the two calls.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;

public class Organ_CameraBrowseMap : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				// PathPlay needs Start to have run first, as dPath is set only here.
				dPath = transform.GetChild (0).GetComponent<DOTweenPath> ();
		}
	
		public void PathPlay ()
		{
				dPath.DORestart (false);
				isPathPlay = true;
				CameraControl.Instance.setCameraType (CameraLookType.Type_DoTweenPath, null, dPath.gameObject);
	
				item_niao.gameObject.SetActive (true);
				GameHUDControl.Instance.pause = 1;
		}
	
	
		public void pathFinish ()
		{
				StartCoroutine (pathOver ());
		}
	
		IEnumerator pathOver ()
		{
				GameHUDControl.Instance.openHeiping ();
		
				yield return new WaitForSeconds (1.0f);
		
				CameraControl.Instance.setCameraType (CameraLookType.Type_Normal, null, null);
				yield return new WaitForSeconds (0.2f);
		
				item_niao.gameObject.SetActive (false);
		
				isPathPlay = false;
		
				GameHUDControl.Instance.closeHeiping ();
				GameHUDControl.Instance.moveUI (0, 0, 0);
				GameHUDControl.Instance.pause = 0;
				GameHUDControl.Instance.setDuogongnengButton (StageManager.Instance.GetPlayer ().getDuoGongNeng ());
		
				GameHUDControl.Instance.openJiantou ();
		}
	
		public bool getPathPlay ()
		{
				return isPathPlay;
		}
	
		public DOTweenPath getDPath ()
		{
				return dPath;
		}
	
		private DOTweenPath dPath;
		private bool isPathPlay;
		public Transform item_niao;
}
