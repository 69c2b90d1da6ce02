/*
 * On Start, Init puts the level's texture (ID 27, variant 1) on this renderer's second material.
 */
using UnityEngine;

public class ChageCao : OrganBase
{

    // Use this for initialization
    public override void Init()
    {
        base.Init();
        transform.GetComponent<Renderer>().materials[1].mainTexture = LoadTexture(GameBean.guanID, 27, 1);
    }

    void Start()
    {
        Init();
    }
}
