/*
 * On Start, sets ID to 30 and textures the second and third children of the first child. The
 * second one's two materials get variants 0 and 1, and the third one reuses variant 0.
 */
using UnityEngine;

public class ChageEnd01 : OrganBase
{
    // Use this for initialization
    public override void Init()
    {
        base.Init();
        ID = 30;
        // Indexing materials[1] requires this renderer to have at least two materials.
        transform.GetChild(0).GetChild(1).GetComponent<Renderer>().materials[0].mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(0).GetChild(1).GetComponent<Renderer>().materials[1].mainTexture = LoadTexture(GameBean.guanID, ID, 1);

        transform.GetChild(0).GetChild(2).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }
    void Start()
    {
        Init();
    }
}
