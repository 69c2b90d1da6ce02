/*
 * Spawns short-lived UI message popups from prefabs, moves them upward with DOTween and destroys
 * them on a timer, and also manages one popup that stays until it is closed. Awake stores the
 * component in the static Instance, so calls made through MyTips.Instance need this component to
 * have awoken first. getParent chooses the parent from whichever HUD singleton exists.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class MyTips : MonoBehaviour {

    public static MyTips Instance;
    public GameObject tips;
    public GameObject chengjiuTips;
    public GameObject downTips;

    private GameObject downTipsObj;

    public void Awake()
    {
        Instance = this;
        if (!tips)
        {
            Debug.LogError("Tips is null!!!");
        }
    }

    public void openChengjiuTips(string str)
    {
        // The chengjiuTips prefab eases to anchor Y -20 over 1.5 seconds with InQuart and is
        // removed after 3 seconds.
        GameObject tips = GameObject.Instantiate(chengjiuTips, Vector3.zero, Quaternion.identity);
        tips.transform.parent = MyTips.getParent();
        tips.transform.localScale = new Vector3(1, 1, 1);
        tips.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        tips.GetComponent<RectTransform>().DOAnchorPosY(-20f, 1.5f).SetEase(Ease.InQuart);
        tips.transform.GetChild(0).GetComponent<Text>().text = str;
        Destroy(tips, 3.0f);
    }

    public void openTips(string str)
    {
        // this.tips is needed because the local variable shadows the field.
        GameObject tips = GameObject.Instantiate(this.tips, Vector3.zero, Quaternion.identity);
        tips.transform.parent = MyTips.getParent();
        tips.transform.localScale = new Vector3(1, 1, 1);
        tips.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        // Same motion as openChengjiuTips, but with DOTween's default ease.
        tips.GetComponent<RectTransform>().DOAnchorPosY(-20f, 1.5f);
        tips.transform.GetChild(0).GetComponent<Text>().text = str;
        Destroy(tips, 3.0f);
    }

    public void openTips(Transform parent,string str)
    {
        GameObject tips = GameObject.Instantiate(this.tips, Vector3.zero, Quaternion.identity);
        tips.transform.parent = parent;
        tips.transform.localScale = new Vector3(1, 1, 1);
        tips.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        // The caller supplies the parent, the popup rises to 300, and it is destroyed at 2
        // seconds, after the 1.5 second tween ends.
        tips.GetComponent<RectTransform>().DOAnchorPosY(300f, 1.5f).SetEase(Ease.InQuart);
        tips.transform.GetChild(0).GetComponent<Text>().text = str;
        Destroy(tips, 2.0f);
    }

    public void openDownTips(Transform parent, string str, int x, int y)
    {
        // Only the latest down tip is tracked, so a second call replaces the reference and
        // closeDownTips then removes only the newest one.
        downTipsObj = GameObject.Instantiate(this.downTips, Vector3.zero, Quaternion.identity);
        downTipsObj.transform.parent = parent;
        downTipsObj.transform.localScale = new Vector3(1, 1, 1);
        // x and y are a local position in the parent's space, and there is no tween or timer.
        downTipsObj.GetComponent<RectTransform>().localPosition = new Vector3(x, y, 0);
        downTipsObj.transform.GetChild(0).GetComponent<Text>().text = str;
    }

    public void closeDownTips()
    {
        // Unity's null comparison also treats an already destroyed object as null.
        if (downTipsObj != null)
        {
            GameObject.Destroy(downTipsObj);
        }
    }

    public static Transform getParent()
    {
        Transform parent = null;
        // Checked in the order HUDControl, DiaoyuHUDControl, GameHUDControl, and null is returned
        // when none exists.
        if (HUDControl.Instance != null)
        {
            parent = HUDControl.Instance.parent1;
        }
        else if (DiaoyuHUDControl.Instance != null)
        {
            parent = DiaoyuHUDControl.Instance.parent;
        }
        else if (GameHUDControl.Instance != null)
        {
            parent = GameHUDControl.Instance.parent;
        }
        return parent;
    }
}
