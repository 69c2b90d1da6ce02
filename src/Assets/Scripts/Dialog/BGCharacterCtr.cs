/*
 * Shows a queue of dialogue lines one at a time through a TextTyper, starting 0.3 seconds after
 * Start. Each left click either skips the typing in progress or moves to the next line. When the
 * queue runs out, the parent object is destroyed after half a second. OnDestroy then raises
 * dialogOver and removes this instance from the shared BlackBgDialogCtr list it joined in Awake.
 * InitText has to fill the queue before that first delayed print, or the box closes straight away.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RedBlueGames.Tools.TextTyper;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

public class BGCharacterCtr : MonoBehaviour
{

    TextTyper testTextTyper;
    Queue<string> dialogueLines = new Queue<string>();

    public event BlackBGDialog dialogOver;
    void Awake()
    {
        BlackBgDialogCtr.Instance.DialogList.Add(this);
    }
    void Start()
    {
        testTextTyper = this.gameObject.GetComponent<TextTyper>();
        testTextTyper.PrintCompleted.AddListener(HandlePrintCompleted);
        StartCoroutine(TimeDelayFunc(0.3f, PrintContent));
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            HandlePrintNextClicked();
        }
    }

    void PrintContent()
    {
        if (dialogueLines.Count <= 0)
        {
            Destroy(this.transform.parent.gameObject,0.5f);
            return;
        }
        testTextTyper.TypeText(dialogueLines.Dequeue(), -1f);
    }

    void HandlePrintNextClicked()
    {
        // A click while typing is still running finishes the current line at once, so reaching the
        // next line takes a second click.
        if (testTextTyper.IsSkippable() == true)
        {
            testTextTyper.Skip();

        }
        else
        {
            PrintContent();
        }
    }

    public void InitText(string[] text)
    {
        for (int i = 0; i < text.Length; i++)
        {
            dialogueLines.Enqueue(text[i]);
        }
    }

    void HandlePrintCompleted()
    {
        Debug.Log("<color=red>TypeText Complete</color>");
    }
    IEnumerator TimeDelayFunc(float time, McDelegateFunc func)
    {
        yield return new WaitForSeconds(time);
        func();
    }

    void OnDestroy()
    {
        if (dialogOver != null)
        {
            dialogOver();
        }
        BlackBgDialogCtr.Instance.DialogList.Remove(this);
        StopAllCoroutines();
    }
}
