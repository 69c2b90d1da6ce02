/*
 * Shows guide dialogs one line at a time. openDialog spawns a bubble, records the guide step
 * current at that moment and types the first line. next walks through GameData.dialog[id].info and
 * destroys the bubble after the last line. Opening a dialog first closes any existing one, so at
 * most one bubble exists.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 2D引导对话框 数据来自dialogTxt
/// </summary>
public class DialogManager2D : MonoBehaviour
{
    public static DialogManager2D Instance;

    //DialogCanvas气泡
    public GameObject dialogPrefab;
    private GameObject dialog;
    private ChineseCharacterConsole2D console;
    private int dialogId;
    private int line;
    //打开对话时的引导步骤
    private int step;

    void Awake()
    {
        // The static instance is whichever object ran Awake last.
        Instance = this;
    }

    public void openDialog(int id, float x = 0, float y = 0, int type = 0)
    {
        closeDialog();
        dialogId = id;
        // This snapshot lets the end of the dialog advance the guide only if no other step began
        // in the meantime.
        step = GameBean.ui_yindao;
        line = 0;
        dialog = Instantiate(dialogPrefab, transform);
        dialog.GetComponent<DialogCanvas>().InitialDialog(new Vector3(x, y, 0), type);
        console = dialog.GetComponentInChildren<ChineseCharacterConsole2D>();
        showLine();
    }

    //点击 显示下一句 说完关闭
    public void next()
    {
        line++;
        if (line < GameData.dialog[dialogId].info.Length)
        {
            showLine();
        }
        else
        {
            closeDialog();
            //说完进入下一步引导 手指指着目标时等玩家点击目标
            if (GameBean.ui_yindao == step)
            {
                // DiaoyuHUDControl is used when it exists, otherwise HUDControl. The next step
                // opens only if that HUD's yd_shouzhi object is not already active.
                if (DiaoyuHUDControl.Instance != null)
                {
                    if (!DiaoyuHUDControl.Instance.yd_shouzhi.gameObject.activeSelf) DiaoyuHUDControl.Instance.openYindao(step + 1);
                }
                else if (!HUDControl.Instance.yd_shouzhi.gameObject.activeSelf)
                {
                    HUDControl.Instance.openYindao(step + 1);
                }
            }
        }
    }

    private void showLine()
    {
        console.TypeText(GameData.dialog[dialogId].info[line]);
    }

    public void closeDialog()
    {
        if (dialog != null)
        {
            Destroy(dialog);
            dialog = null;
        }
    }
}
