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
    private int dialogId;
    private int line;

    void Awake()
    {
        Instance = this;
    }

    public void openDialog(int id, float x = 0, float y = 0, int type = 0)
    {
        closeDialog();
        dialogId = id;
        line = 0;
        dialog = Instantiate(dialogPrefab, transform);
        dialog.GetComponent<DialogCanvas>().InitialDialog(new Vector3(x, y, 0), type);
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
            //钓鱼引导 对话说完进入下一步
            if (GameBean.ui_yindao == 404 || GameBean.ui_yindao == 407 || GameBean.ui_yindao == 409) DiaoyuHUDControl.Instance.openYindao(GameBean.ui_yindao + 1);
            else if (GameBean.ui_yindao == 415) HUDControl.Instance.openYindao(416);
        }
    }

    private void showLine()
    {
        dialog.GetComponentInChildren<Text>().text = GameData.dialog[dialogId].info[line];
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
