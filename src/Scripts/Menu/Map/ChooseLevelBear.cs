/*
 * Animates the map bear. Entry runs it from its start spot to the target's local position, and
 * Exit runs it back. PlayJump plays the jump clip and then loads the chosen level. Both positions
 * are captured in Start, so Entry and Exit rely on Start having run.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class ChooseLevelBear : MenuBearBase
{
    private new Animation animation;
    private Vector3 originPos;
    private Vector3 destination;

    public Transform target;

    void Start()
    {
        originPos = transform.localPosition;
        destination = target.transform.localPosition;
        animation = gameObject.GetComponent<Animation>();
    }

    void Update()
    {

    }

    public void PlayJump()
    {
        animation.CrossFade("tiaosan", 0.1f);

        // The sound is scheduled 2.5 s in, before the 3.2 s wait in loadLevel ends.
        Music.Instance().playSoundDelay("sg_menu_joingame", 2.5f);
        StartCoroutine(loadLevel());
    }

    IEnumerator loadLevel()
    {
        yield return new WaitForSeconds(3.2f);

        //保存体力恢复时间
        SaveData.saveTilihuifuTime();
        Music.Instance().PauseMusic();
        HUDControl.isOpenChengjiu = 0;
        HUDControl.isOpenRenwu = 0;
        HUDControl.updateJubaopenInfo = false;
        // Before switching, it saves the stamina recovery time, pauses the music and clears three
        // HUD flags. The scene name is built from GameBean.guanID, for example 3 gives "Level0_3".
        LoadLevel.LoadScene("Level0_" + GameBean.guanID);
    }

    public void TiaosanComplete()
    {
        Debug.Log("跳伞回调");
    }

    public void PlayRun()
    {
        animation.CrossFade("run", 0.1f);
    }

    public void Entry()
    {
        animation.CrossFade("run", 0.1f);
        transform.rotation = Quaternion.Euler(0,58,0);

        transform.DOLocalMove(destination, 1f).OnComplete(() =>
        {
            transform.rotation = Quaternion.Euler(0, 58, 0);
            animation.CrossFade("runidle", 0.1f);
            // The new-level effect and arrow model start only when the arrow's first child is
            // inactive, so they are not started again while it is showing.
            if (!ChooseLevelArrowInstance.Instance.transform.GetChild(0).gameObject.activeInHierarchy)
            { 

                ButtonContol.Instance.PlayOpenNewLevelEffect(ButtonContol.Instance.btnID, GameBean.levelType);
                ButtonContol.Instance.StartCoroutine(ButtonContol.Instance.ShowArrowModel());
            }
        });

    }

    public void Exit()
    {
        animation.CrossFade("run", 0.1f);
        transform.rotation = Quaternion.Euler(0, 240, 0);

        transform.DOLocalMove(originPos, 1f).OnComplete(() =>
        {
            animation.CrossFade("runidle", 0.1f);
        });
    }
}
