/*
 * On Start, loads the variant-0 texture for the current guanID with ID 12 and applies it to the
 * first child's renderer.
 */
using UnityEngine;

public class ChageDimian12 : OrganBase
{

    // Use this for initialization
    public override void Init()
    {
        base.Init();
        transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, 12, 0);
    }
    void Start()
    {
        Init();
    }
}
