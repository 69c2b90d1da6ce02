/*
 * Same as the first Huamian spot, but for the second: it registers through Huamian2 and shows
 * button mode 2 when jg.isGo is set. Exit clears the registration and resets the button to 0.
 */
using UnityEngine;
using DG.Tweening;

public class New_Huamian2 : MonoBehaviour {
    private BattlePlayer battlePlayer;
    public Jg_CengjiControl jg;
    // Use this for initialization
    void Start()
    {
        battlePlayer = StageManager.Instance.GetPlayer();
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            battlePlayer.Huamian2(this);
            if (jg.isGo)
            {
                GameHUDControl.Instance.setDuogongnengButton(2);
            }
        }
    }
    
    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            battlePlayer.Huamian2(null);
            // This resets the button to 0 even if another zone had set it.
            GameHUDControl.Instance.setDuogongnengButton(0);
            
        }
    }
}
