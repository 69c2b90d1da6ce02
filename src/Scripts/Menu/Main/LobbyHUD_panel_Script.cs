/*
 * Lobby panel: openShop opens the gold shop through GameData, and exit destroys the panel.
 */
using UnityEngine;

public class LobbyHUD_panel_Script : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

    public void openShop()
    {
        GameData.openGold(0);
    }

    public void exit()
    {
        Destroy(gameObject);
    }
}
