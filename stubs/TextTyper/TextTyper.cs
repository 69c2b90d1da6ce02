// Stand-in for RedBlueGames.Tools.TextTyper.TextTyper: types a line into the Text on its GameObject, one character per print delay.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace RedBlueGames.Tools.TextTyper
{
    [RequireComponent(typeof(Text))]
    public class TextTyper : MonoBehaviour
    {
        const float DefaultPrintDelay = 0.02f;

        [SerializeField] UnityEvent printCompleted = new UnityEvent();
        [NonSerialized] string line = "";
        [NonSerialized] Coroutine typing;

        public UnityEvent PrintCompleted { get { return printCompleted; } }

        public void TypeText(string text, float printDelay = -1)
        {
            if (typing != null) StopCoroutine(typing);
            line = text ?? "";
            GetComponent<Text>().text = "";
            typing = StartCoroutine(TypeCharacters(printDelay > 0 ? printDelay : DefaultPrintDelay));
        }

        public bool IsSkippable() { return typing != null; }

        public void Skip()
        {
            if (typing != null) StopCoroutine(typing);
            GetComponent<Text>().text = line;
            Complete();
        }

        /// <summary>
        /// Every character waits the same delay; the real typer also parses tags and pauses longer
        /// after punctuation.
        /// </summary>
        IEnumerator TypeCharacters(float delay)
        {
            for (int i = 0; i < line.Length; i++)
            {
                yield return new WaitForSeconds(delay);
                GetComponent<Text>().text = line.Substring(0, i + 1);
            }
            Complete();
        }

        void Complete()
        {
            typing = null;
            printCompleted.Invoke();
        }
    }
}
