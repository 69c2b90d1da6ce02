/*
 * Spawns bubble prefabs with position, text lines and type, and attaches finished handlers to the
 * newest DialogBoxList entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 剧情中角色头顶的对话气泡
/// </summary>
public class DialogManager : MonoBehaviour {
    public static DialogManager Instance;
    //气泡预制 根上有DialogCanvas 子物体上有ChineseCharacterConsole
    public GameObject Dialog_Pre;

    public List<ChineseCharacterConsole> DialogBoxList = new List<ChineseCharacterConsole>();

    void Awake()
    {
        Instance = this;
    }

    public DialogManager CreatDialog(Vector3 pos, string[] content, int type)
    {
        GameObject dialogTemp = Instantiate(Dialog_Pre);
        dialogTemp.GetComponent<DialogCanvas>().InitialDialog(pos, type);
        dialogTemp.GetComponentInChildren<ChineseCharacterConsole>().InitText(content);
        // Returns the shared instance rather than the new bubble, so a call can chain into
        // SubscribeDialogOverEvent.
        return Instance;
    }

    public void SubscribeDialogOverEvent(DialogBoxDlegate dialogOver)
    {
        // Uses the last list entry; an empty list makes the index -1 and throws.
        DialogBoxList[DialogBoxList.Count - 1].DialogOverEvent += dialogOver;
    }
}
