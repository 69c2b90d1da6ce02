/*
 * Shows the item chosen by id, using the same id to pick from two sprite arrays. It slides the
 * chakanxiangqing element up into view and fills a text for ids 0 to 3. Closing is handed to the
 * openZijiemian component on the first child. xiangqing closes without the sound or slide-down,
 * then calls duanzaoScript's click.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class wuqijiesuo_panel_Script : MonoBehaviour {
    public Sprite[] wuqiNameSprite;
    public Sprite[] wuqiSprite;
    public Image wuqiName;
    public Image wuqi;
    public Text info;
    public RectTransform chakanxiangqing;
    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// id must be valid for both sprite arrays.
    /// </summary>
    public void init(int id)
    {
        wuqiName.sprite = wuqiNameSprite[id];
        wuqiName.SetNativeSize();
        wuqi.sprite = wuqiSprite[id];
		// Y is reset to -100 first, so every tween runs from -100 up to 60 over 0.5 s.
		chakanxiangqing.GetComponent<RectTransform>().anchoredPosition = new Vector2(chakanxiangqing.GetComponent<RectTransform>().anchoredPosition.x ,-100);
		chakanxiangqing.GetComponent<RectTransform> ().DOAnchorPosY (60, 0.5f);
        // Any other id leaves the previous text in place.
        switch (id)
        {
            case 0:
				info.text= "完成剧情关1获得";
                break;
            case 1:
			info.text= "完成剧情关4获得";
                break;
            case 2:
			info.text= "完成剧情关7获得";
                break;
            case 3:
			info.text= "完成剧情关10获得";
                break;
        }
    }
    public void xiangqing()
    {
        close(false);
		duanzaoScript.Instance.click ();
    }
    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
            chakanxiangqing.GetComponent<RectTransform> ().DOAnchorPosY (-100, 0.5f);
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();


    }
}
