/*
 * Acts as a scene-wide singleton that spawns dialog panels from a prefab under its own transform.
 * It also attaches one dialogOver handler to each listed character controller.
 */
using System.Collections.Generic;
using UnityEngine;
using RedBlueGames.Tools.TextTyper;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class BlackBgDialogCtr : MonoBehaviour {
    public static BlackBgDialogCtr Instance;
    public GameObject Dialog_Pre;

    public List<BGCharacterCtr> DialogList;
    string[] str = { "企鹅", "还的坏事带式大师"};

    void Awake()
    {
        // If several instances exist, the last one to run Awake becomes Instance.
        Instance = this;
    }
    void Start () {
		
	}

    public void SubscribeDialogOverEvent(BlackBGDialog dialogOver)
    {
        foreach(BGCharacterCtr chara in DialogList)
        {
            // Only controllers already in DialogList are subscribed, and CreatDialog does not add
            // new panels to that list.
            chara.dialogOver += dialogOver;
        }
    }


    public BlackBgDialogCtr CreatDialog(string Head,string[] Content)
    {
        GameObject dialogTemp = Instantiate(Dialog_Pre, transform);
        dialogTemp.GetComponent<BlackBGCtr>().CreatDialog(Head, Content);
        // Returns the static Instance, not this, so calls can be chained.
        return Instance;
    }

    public void Close()
    {
        GetComponent<Image>().enabled = false;
    }
}
