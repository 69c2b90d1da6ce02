/*
 * On Start, sets ID to 27 and fills the first child's first two materials with texture variants 0
 * and 1 for the current guanID, so that renderer needs at least two materials.
 */
using UnityEngine;

public class ChageStart : OrganBase
{

    // Use this for initialization
    public override void Init()
    {
        base.Init();
        ID = 27;
        transform.GetChild(0).GetComponent<Renderer>().materials[0].mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(0).GetComponent<Renderer>().materials[1].mainTexture = LoadTexture(GameBean.guanID, ID, 1);
    }

    void Start()
    {
        Init();
    }
}
