using UnityEngine;

public class ChageDimian7 : OrganBase
{
    // Use this for initialization
    public override void Init()
    {
        base.Init();
        transform.GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, 16, 0);
    }
    void Start()
    {
        Init();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
