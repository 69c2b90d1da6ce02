using UnityEngine;
using UnityEngine.UI;
using RedBlueGames.Tools.TextTyper;

public class DialogCanvas : MonoBehaviour {

    public Sprite[] qiPao;
    

    // Use this for initialization
    void Start () {

    }
    public void InitialDialog(Vector3 position,int type)
    {
        //改变气泡方向
        if (type == 2)
        {
            transform.GetChild(0).transform.rectTransform().rotation = Quaternion.Euler(0,180,0);
        }
        //改变对话框位置
        transform.rectTransform().position = position;
        //改变气泡图片
        transform.GetChild(0).transform.GetComponent<Image>().sprite = qiPao[type];
    }
    // Update is called once per frame
    void Update () {
	    
	}
}
