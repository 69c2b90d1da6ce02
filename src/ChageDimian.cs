/*
 * On Start, sets ID to 26 and puts this ID's variant-0 texture for the current guanID on this
 * renderer.
 */
using UnityEngine;

public class ChageDimian : OrganBase
{

    // Use this for initialization
    public override void Init()
    {
        base.Init();
        ID = 26;
        transform.GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }
    void Start()
    {
        Init();
    }
}
