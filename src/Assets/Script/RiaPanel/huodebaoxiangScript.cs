/*
 * Chest reward panel. init shows only the chest with the given id, and open spends a fixed 50
 * diamonds to replace this panel with the chest-opening panel. The joystick stops on Start and
 * resumes only when the chest is bought or the panel is closed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class huodebaoxiangScript : MonoBehaviour {

    public Text openPrice;
    private int price;
    public GameObject[] baoxiang;
	/// <summary>
	/// Static, so the chosen id outlives this panel, which open destroys.
	/// </summary>
	public static int baoxiangID;

    void Start () {
		price = 50;
        openPrice.text = price + "" ;
        InputManager.joystickStop();
	}

	void Update () {
	
	}
	
	public void init(int id){
		for(int i=0;i<baoxiang.Length;i++){
			baoxiang[i].SetActive(false);
		}
		baoxiangID = id;
		baoxiang[id].SetActive(true);
        baoxiang[id].GetComponent<UI_TreasureBox>().SetBoxState(-1);
	}

	public void open(){
        Music.Instance().playSound("sg_click");
        // With too few diamonds the shop opens, and the joystick stays stopped because this panel
        // stays open.
        if (GameBean.diamond < price)
        {
            GameData.openDiamond(0);
			return;
        }
        GameBean.diamond -= price;

        Destroy(gameObject);
		GameData.openHUD("Prefabs/UI/Lobby/baowuku/baoxiangOpen_panel",GameHUDControl.Instance.parent,0);
         InputManager.joystickPlay();
	}
	
	public void close(bool boo){
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
		transform.GetChild(0).GetComponent<openZijiemian>().closeObj ();
		GameHUDControl.Instance.pause = 0;
		InputManager.joystickPlay();
	}
}
