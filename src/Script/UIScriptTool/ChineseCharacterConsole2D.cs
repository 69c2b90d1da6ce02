/*
 * Wraps a TextTyper on the same object for a 2D dialogue, typing the lines it is handed and
 * leaving line order to DialogManager2D.
 */
using UnityEngine;
using RedBlueGames.Tools.TextTyper;

public class ChineseCharacterConsole2D : MonoBehaviour {
    
    private TextTyper testTextTyper;

    void Awake () {
        testTextTyper = gameObject.GetComponent<TextTyper> ();
    }
    //打印一句
    public void TypeText (string text) {
        testTextTyper.TypeText (text, -1f);
    }
    //点击：正在打印则跳过，否则下一句
    public void HandlePrintNextClicked () {
        // A click while typing completes the current line; otherwise DialogManager2D is asked for
        // the next one.
        if (testTextTyper.IsSkippable ()) {
            testTextTyper.Skip ();
        } else {
            DialogManager2D.Instance.next ();
        }
    }
}
