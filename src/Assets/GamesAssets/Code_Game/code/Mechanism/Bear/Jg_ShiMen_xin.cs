/*
 * Opens and closes a door mechanism by tweening the men transform. Init sets ID to 19 and textures
 * the first two children through LoadTexture with GameBean.guanID. Playing waits 0.5 s, slides men
 * to local X 0.43 over 1 s, then turns it to local Y 270 over 2 s. Stopping runs the same steps in
 * reverse order: it turns back to 0, then slides back to X 0.
 */
using DG.Tweening;
using UnityEngine;

public class Jg_ShiMen_xin : OrganBase {


    public Transform men;

    public override void Init() {
        base.Init();
        ID = 19;
        transform.GetChild(0).GetComponent<Renderer>().material.mainTexture =LoadTexture(GameBean.guanID,ID,0);
        transform.GetChild(1).GetComponent<Renderer>().material.mainTexture = LoadTexture(GameBean.guanID, ID, 0);
        // Child 1 has two materials. Its first material gets texture index 0 and its second gets
        // index 1.
        transform.GetChild(1).GetComponent<Renderer>().materials[1].mainTexture = LoadTexture(GameBean.guanID, ID,1);

    }

    void Start () {
        Init();
    }

    public override void activation()
    {
        men.DOLocalMoveX(0.43f, 1).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(()=> {
            men.DOLocalRotate(new Vector3(0, 270, 0), 2).SetEase(Ease.Linear);
                    }); 
       
    }
    public override void OrganActivationPlay(){
        activation();
    }
    public override void OrganActivationStop(){
        // The turn comes before the slide so that closing mirrors the opening sequence.
        men.DOLocalRotate(new Vector3(0,0,0),2).SetEase(Ease.Linear).SetDelay(0.5f).OnComplete(()=>{
            men.DOLocalMoveX(0,1).SetEase(Ease.Linear);
        });
    }
	
}
