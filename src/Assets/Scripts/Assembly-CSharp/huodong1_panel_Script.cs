/*
 * Steps through ActivityManager's activity list using the shared cursor HUDControl.huodongIndex.
 * canyu swaps this panel for huodong_panel, selects the tab for the current activity, and advances
 * the cursor. close(true) advances the cursor and, if an activity remains, opens that activity's
 * own panel with its time text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class huodong1_panel_Script : MonoBehaviour {
   
    void Start()
    {
    }

    void Update()
    {

    }
    public void canyu(int type)
    {
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
        GameObject huodong = GameData.openHUD("Prefabs/UI/Lobby/huodong_panel", HUDControl.Instance.parent, 0);
        // The coroutine runs on HUDControl.Instance rather than on this panel, which has just been
        // closed.
        HUDControl.Instance.StartCoroutine(open(huodong));
        
    }
 IEnumerator open(GameObject obj)
    {
      
        yield return new WaitForSeconds(0.01f);
        // Tab number is the activity id plus one, so id 2 selects tab 3.
        obj.GetComponent<huodong_panel_Script>().setBiaoqian(ActivityManager.Instance.list_activityTime[HUDControl.huodongIndex].id + 1, false);
        obj.GetComponent<huodong_panel_Script>().scrollbar.value =0;
        HUDControl.huodongIndex++;

    }

    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
            HUDControl.huodongIndex++;
            // With 3 activities, a cursor value of 3 fails this check and no further panel opens.
            if (ActivityManager.Instance.list_activityTime.Count > HUDControl.huodongIndex)
            {
                GameObject directBuy = GameData.openHUD("Prefabs/UI/Lobby/huodong" + ActivityManager.Instance.list_activityTime[HUDControl.huodongIndex].id + "_panel", HUDControl.Instance.parent, 0);
                directBuy.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = ActivityManager.Instance.list_activityTime[HUDControl.huodongIndex].time;
            }

        }

        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }

}
