/*
 * Plays a queued dialogue in one box. TextTyper types the lines given to InitText one at a time,
 * and a mouse click either skips the typing or moves to the next line. When the queue is empty,
 * the root's DOTween animation plays backwards and the root is destroyed 0.3 seconds later. The
 * box registers with DialogManager in Awake, and on destroy it raises DialogOverEvent and
 * unregisters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using RedBlueGames.Tools.TextTyper;
using System.Collections.Generic;

public class ChineseCharacterConsole : MonoBehaviour {
    /// <summary>
    /// Raised from OnDestroy, so it fires however the box is destroyed.
    /// </summary>
    public event DialogBoxDlegate DialogOverEvent;
    private TextTyper testTextTyper;
    private Queue<string> dialogueLines = new Queue<string>();

    void Awake()
    {
        DialogManager.Instance.DialogBoxList.Add(this);
    }
    void Start () {
        testTextTyper = gameObject.GetComponent<TextTyper> ();
        testTextTyper.PrintCompleted.AddListener (HandlePrintCompleted);
        // The first line is typed 0.3 seconds after Start, so InitText must fill the queue before
        // then. If the queue is empty at that point, the box closes.
        StartCoroutine(TimeDelayFunc(0.3f, PrintContent));
    }
    void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks are read from the mouse every frame, not from a UI button.
            HandlePrintNextClicked();
        }
    }
    // 初始化文本内容
    public void InitText (string[] text) {
        //按顺序设置文本内容dialogueLines里
        for (int i = 0,length =text.Length; i < length; i++) {
            dialogueLines.Enqueue(text[i]);
        }
    }
    IEnumerator TimeDelayFunc (float time, McDelegateFunc func) {
        yield return new WaitForSeconds (time);
        func ();
    }
    //打印当前内容
    private void PrintContent () {
        if (dialogueLines.Count > 0)
        {
            // Each call uses up one line, and lines appear in the order InitText queued them.
            testTextTyper.TypeText(dialogueLines.Dequeue(), -1f);
        }
        else
        {
            gameObject.transform.root.GetComponent<DOTweenAnimation>().DOPlayBackwards();//文本消失效果
            Destroy(gameObject.transform.root.gameObject, 0.3f);//销毁对话框
        }
    }
    //#02：点击事件，播放下一段文本；判断打印文本是否点击跳过，跳过播放下一段
    private void HandlePrintNextClicked () {
        // A click while typing only finishes the current line; the next click moves on.
        if (testTextTyper.IsSkippable ()) {
            testTextTyper.Skip ();
        } else {
            PrintContent ();
        }
    }
    /// <summary>
    /// 文本打印完毕，方便事件处理
    /// </summary>
    void HandlePrintCompleted () {
        Debug.Log ("<color=red>TypeText Complete</color>");
    }
    private void OnDestroy()
    {
        // The event fires before the box leaves DialogManager's list.
        if (DialogOverEvent != null)
            DialogOverEvent();
        DialogManager.Instance.DialogBoxList.Remove(this);
        StopAllCoroutines();
    }
    /// <summary>
    /// Waits the given seconds, then closes the box the same way as PrintContent's empty-queue
    /// branch.
    /// </summary>
    IEnumerator DestroyDialogBox (float second) {
        yield return new WaitForSeconds (second);
        gameObject.transform.root.GetComponent<DOTweenAnimation> ().DOPlayBackwards ();
        Destroy (gameObject.transform.root.gameObject, 0.3f);
    }
    void DialogOver(){
        Debug.Log ("<color=#00FF00>对话完毕</color>");
    }
    /// <summary>
    /// Checks for a click every frame and closes the box when one comes. The loop ends when the
    /// object is destroyed and its coroutines stop.
    /// </summary>
    IEnumerator IsGetMouseDown () {
        while (true) {
            if (Input.GetMouseButtonDown (0)) {
                Debug.Log ("点击销毁");
                gameObject.transform.root.GetComponent<DOTweenAnimation> ().DOPlayBackwards ();
                Destroy (gameObject.transform.root.gameObject, 0.3f);

            }
            yield return null;
        }
    }

    public void NextPage () {

    }
}
