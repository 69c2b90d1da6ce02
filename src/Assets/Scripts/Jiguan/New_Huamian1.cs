/*
 * Trigger for the first Huamian spot: it registers itself on the player on enter and clears that
 * on exit. While jg.isGo is set it shows button mode 1, and it resets the button to 0 on exit.
 */
using UnityEngine;

public class New_Huamian1 : MonoBehaviour
{
    private BattlePlayer battlePlayer;
    public Jg_CengjiControl jg;
    // Use this for initialization
    void Start ()
    {
        battlePlayer = StageManager.Instance.GetPlayer();
    }
	
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag==MyData.Tag.Player.ToString())
        {
            battlePlayer.Huamian1(this);
            // If jg.isGo is false, the button is left as it is on entry.
            if (jg.isGo)
            {
                GameHUDControl.Instance.setDuogongnengButton(1);
            }
        }
    }
   
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            battlePlayer.Huamian1(null);
            GameHUDControl.Instance.setDuogongnengButton(0);
        }
    }
}
