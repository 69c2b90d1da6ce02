/*
 * Start adds an EventTrigger if none exists; a pointer click opens the level info for this
 * object's index among its siblings and stops the inertial camera movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AddEvents : MonoBehaviour, IPointerClickHandler
{

	// Use this for initialization
	void Start () {
	
		if (transform.GetComponent<EventTrigger> () == null) {
		
			gameObject.AddComponent<EventTrigger> ();
		
		}
	
	}

	public  void OnPointerClick(PointerEventData eventData)
	{
		HUDControl.Instance.openLevelInfo (transform.GetSiblingIndex ());
		CameraInertiaMove.Instance.Stop ();
	}

}
