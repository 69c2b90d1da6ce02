/*
 * Keeps this object at a fixed x and y distance from the camera, captured in Start, while leaving
 * its own z unchanged.
 */
using UnityEngine;

public class MoonFollowCamera : MonoBehaviour
{
    private Vector3 offset;

    // Use this for initialization
    void Start()
    {
        // Subtracted from the camera position each frame.
        offset = CameraControl.Instance.transform.position - this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        FollowTheGameObject();
    }

    private void FollowTheGameObject()
    {


        this.transform.position = new Vector3(
            CameraControl.Instance.transform.position.x - offset.x,
            CameraControl.Instance.transform.position.y - offset.y,
            this.transform.position.z);
    }
}
