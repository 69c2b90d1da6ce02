/*
 * Fills a dialog panel's header and body from a title and an array of lines, finding both
 * components by child position.
 */
using UnityEngine;
using RedBlueGames.Tools.TextTyper;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class BlackBGCtr : MonoBehaviour {

    Text Head;
    BGCharacterCtr Content;
    // Use this for initialization
    void Start () {
		
	}

    public void CreatDialog(string head, string[] content)
    {
        // Components are looked up on every call, so child 0 must carry a Text and child 1 a
        // BGCharacterCtr.
        Head = transform.GetChild(0).transform.GetComponent<Text>();
        Content = transform.GetChild(1).transform.GetComponent<BGCharacterCtr>();
        Head.text = head;
        Content.InitText(content);
    }
}
