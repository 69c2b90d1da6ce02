/*
 * On Start, sets ID to 32 and loads the variant-0 texture for the current guanID onto the second
 * and third children of the first child.
 */
using UnityEngine;

public class ChageEnd03 : OrganBase
{

    //终点前一块，是斜的
    public Material end;

    // Use this for initialization
    public override void Init()
    {
        base.Init();
        ID = 32;
        transform.GetChild(0).GetChild(1).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(0).GetChild(2).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }

    void Start()
    {
        Init();
    }
}
