/*
 * Scrolls a text line from right to left and destroys its own GameObject once the text has passed
 * the end point. For the first five frames the text is parked far to the right so its width can be
 * read, so init must set the text before then.
 */
using UnityEngine;
using UnityEngine.UI;

public class paomadengScript : MonoBehaviour
{
    public Text info;

    private float w;
    private float x;
    private float endW;

    private int time;

    // Use this for initialization
    void Start()
    {
        info.gameObject.SetActive(false);
        x = 0;
        w = 0;
        endW = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (time < 5)
        {
            time++;
            info.gameObject.SetActive(true);
            x = 10000000;
            info.rectTransform.anchoredPosition = new Vector2(x, info.rectTransform.anchoredPosition.y);
            w = info.rectTransform.sizeDelta.x;
        }
        else
        {
            if (x == 10000000)
            {
                // The start is derived from the measured width. Example: width 200 gives 427 + 100
                // + 50 = 577 and an end of -577. At 2 units per frame the pass takes 577 frames.
                x = 427 + w / 2 + 50;
                endW = -x;
            }
            if (x > endW)
            {
                x -= 2;
                info.rectTransform.anchoredPosition = new Vector2(x, info.rectTransform.anchoredPosition.y);
            }
            else
            {
                close();
            }
        }
    }

    public void init(string str)
    {
        info.text = str;
    }

    public void close()
    {
        Destroy(gameObject);
    }
}
