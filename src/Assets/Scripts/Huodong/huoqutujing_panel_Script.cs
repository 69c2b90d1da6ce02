/*
 * Rebuilds a list of entries from a prefab loaded by resource path: four entries for type 0 and
 * three for any other type. Each entry is named after its index and initialised with it, and the
 * scrollbar is then set to 1 after a short delay. close hides the panel through the openZijiemian
 * component on its first child.
 */
using UnityEngine;
using UnityEngine.UI;

public class huoqutujing_panel_Script : MonoBehaviour
{
    public Transform listParent;
    public Scrollbar scrollbar;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init(int type)
    {
        // Destroy is deferred to the end of the frame, so the old children stay in place while
        // this loop runs and indexing by i reaches every one of them.
        for (int i = 0; i < listParent.childCount; i++)
        {
            Destroy(listParent.GetChild(i).gameObject);
        }
        if (type == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                GameObject prefab = Instantiate(Resources.Load("Prefabs/UI/Lobby/huoqutujingItem")) as GameObject;
                prefab.transform.SetParent(listParent);
                prefab.transform.rectTransform().localPosition = Vector3.zero;
                prefab.transform.rectTransform().localScale = Vector3.one;
                prefab.name = i.ToString();
                prefab.GetComponent<huoqutujingItemScript>().init(i);
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject prefab = Instantiate(Resources.Load("Prefabs/UI/Lobby/huoqutujingItem")) as GameObject;
                prefab.transform.SetParent(listParent);
                prefab.transform.rectTransform().localPosition = Vector3.zero;
                prefab.transform.rectTransform().localScale = Vector3.one;
                prefab.name = i.ToString();
                prefab.GetComponent<huoqutujingItemScript>().init(i);
            }
        }
        // Invoke delays setValue by 0.3 seconds, so the scrollbar is set on a later frame, after
        // the new entries have been added.
        Invoke("setValue", 0.3f);
    }

    void setValue()
    {
        scrollbar.value = 1;
    }

    public void close(bool boo)
    {
        if (boo)
        {
            Music.Instance().playSound("sg_click");
        }
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();
    }
}
