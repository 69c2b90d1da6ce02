/*
 * On Start, sets ID to 29 and applies the variant-0 texture for the current guanID to the first
 * child's renderer.
 */
using UnityEngine;

public class ChageStart02 : OrganBase
{
    // Use this for initialization
    public override void Init()
    {
        base.Init();
        ID = 29;
        transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }
    void Start()
    {
        Init();
    }
}
