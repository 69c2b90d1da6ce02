/*
 * Tweens this object to the 3D point that sits under a UI target as the 2D camera sees it, then
 * logs on arrival.
 */
using UnityEngine;
using DG.Tweening;
public class MoveToUi : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		_3DMoveTo2DUI (6, 1);
	}

	private void _3DMoveTo2DUI ( float  distance, float time) {
                 destination = camera2D.WorldToScreenPoint(uiTarget.position);
                 ray = camera3D.ScreenPointToRay(destination);
                // The target lies distance units along the 3D camera's ray through the target's
                // screen position, so Start moves 6 units out over 1 second.
                transform.DOMove(ray.GetPoint(distance), time).OnComplete(() =>{ ArriveDestination();});
      
	}

     private void ArriveDestination(){
		Debug.Log ("<size=25>到达目的地</size>");
		}

    public Transform uiTarget;
    public Camera camera3D;
    public Camera camera2D;
    private Vector3 destination;
    private Ray ray;
}
