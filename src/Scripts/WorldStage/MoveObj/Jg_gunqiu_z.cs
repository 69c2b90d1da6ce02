/*
 * Sets the attached Rigidbody's velocity to 10 units per second along negative z on every
 * collision, whatever it hits.
 */
using UnityEngine;
//function:滚球

public class Jg_gunqiu_z : MonoBehaviour
{
    [HideInInspector]
    public Rigidbody rig;

    // Use this for initialization
    void Awake()
    {
        rig = GetComponent<Rigidbody>();
    }

    public void OnCollisionEnter(Collision collision)
    {
        rig.velocity = new Vector3(0, 0, -10);
    }

}
