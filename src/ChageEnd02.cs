/*
 * On Start, sets ID to 31 and gives the second and third children of the first child the same
 * variant-0 texture for the current guanID.
 */
using UnityEngine;

public class ChageEnd02 : OrganBase
{

    // Use this for initialization
    public override void Init()
    {
        base.Init();
        ID = 31;
        //作为墙壁
        transform.GetChild(0).GetChild(1).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        //作为地板
        transform.GetChild(0).GetChild(2).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);

    }
    void Start()
    {
        Init();
    }
}
