/*
 * Controls a zone that lights fire particles while the player is inside it and sets the HUD
 * multi-function button from the player's Huamian() value every physics step. Entering flags
 * triggerNeiCe and passes this zone to OnGoNeice. Leaving clears the flag and stops the fires. The
 * particles are stopped in Start, and the player reference is fetched lazily in Update once the
 * battle state is Battle.
 */
using UnityEngine;
using DG.Tweening;

public class NeiceControl : MonoBehaviour
{
    private BattlePlayer bear;
    public ParticleSystem[] fires;
    public GameObject[] lumian;
    // Use this for initialization
    void Start ()
    {
        StopFire_Eff();
    }
	
	// Update is called once per frame
	void Update () {
	    if (bear == null)
	    {
	        // The player is looked up only after the battle starts, and the lookup is retried each
	        // frame until it succeeds.
	        if (BattleManage.Instant.battleData.battleState == BattleState.Battle)
	        {
	            bear = StageManager.Instance.GetPlayer();
            }
	        if (bear == null)
	            return;
	    }
	}

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer p = collider.GetComponent<BattlePlayer>();
            p.triggerData.triggerNeiCe = true;
            p.OnGoNeice(this);
            OpenFire_Eff();
        }   
    }
    public void OnTriggerStay(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            // A value of 1 or 2 sets that button mode, and any other value resets the button to 0.
            if (bear.Huamian() == 1)
            {
                GameHUDControl.Instance.setDuogongnengButton(1);
            }
            else if (bear.Huamian() == 2)
            {
                GameHUDControl.Instance.setDuogongnengButton(2);
            }
            else
            {
                GameHUDControl.Instance.setDuogongnengButton(0);
            }

        }
    }
    private void OnTriggerExit(Collider collider)
    {
        if (collider.tag == MyData.Tag.Player.ToString())
        {
            // The flag is cleared on the stage's player, not on the collider that left.
            StageManager.Instance.GetPlayer().triggerData.triggerNeiCe = false;
            StopFire_Eff();
        }
    }

    private void OpenFire_Eff()
    {
        BattlePlayer player = StageManager.Instance.GetPlayer();
        for (int i = 0; i < fires.Length; i++)
        {
            fires[i].Play();
        }
    }

    private void StopFire_Eff()
    {
        for (int i = 0; i < fires.Length; i++)
        {
            fires[i].Stop();
        }
    }
}
