/*
 * Passes a player's entry into this trigger to the linked Jg_dici2Attack by calling its
 * Triggertype.
 */
using UnityEngine;

public class jg_Dici2Trigger : MonoBehaviour {
    public Jg_dici2Attack dici2;
    private BoxCollider box;
    // Use this for initialization
    void Start () {
        
        box = GetComponent<BoxCollider>();


    }
    public void OnTriggerEnter(Collider other)
    {
       if(other.tag==MyData.Tag.Player.ToString())
        {

            
           dici2.Triggertype();
           
        }
    }

}
