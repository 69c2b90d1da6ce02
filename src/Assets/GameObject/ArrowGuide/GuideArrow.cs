/*
 * Sets up a guide arrow: Init loads the same level texture for two child renderers, and Start
 * rotates obj about z by angle plus 90.
 */
using UnityEngine;

public class GuideArrow : OrganBase
{
    public int angle;
    public GameObject obj;

    public override void Init()
    {
        base.Init();

        ID = 24;
        transform.GetChild(0).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        transform.GetChild(1).GetChild(0).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
    }

    // Use this for initialization
    void Start()
    {
        Init();
        // For example, an angle of 0 gives a 90 degree rotation.
        obj.transform.rotation = Quaternion.Euler(0, 0, angle + 90);
    }
}
