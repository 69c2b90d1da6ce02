/*
 * Turntable bear on the skin menu. Start records its position and hides the bear. PlayRuping shows
 * the bear and moves it 2.5 units left. PlayChuping runs it back and hides it again. PlayZhuanpan
 * plays the spin clip and tells the jubaopen panel the prize id half a second in. PlayIdle plays
 * tanshou. Each coroutine ends by crossfading to fengmianidle.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class TurntableBear : MenuBearBase
{
    public new Animation animation;

    private Vector3 originPos;
    private Vector3 inPos;

    void Start()
    {
        originPos = transform.position;
        inPos = originPos + new Vector3(-2.5f, 0, 0);
        // The bear starts hidden, and only PlayRuping makes it active again.
        gameObject.SetActive(false);
    }

    void Update()
    {
    }

    private void OnGUI()
    {
    }

    public void ClickBear()
    {
        Debug.Log("点击熊");
    }

    ///出场
    public void PlayChuping()
    {
        transform.eulerAngles = new Vector3(0, 280, 0);
        animation.CrossFade("run01", 0.1f);
        transform.DOMove(originPos, 1f).OnComplete(() =>
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            animation.CrossFade("fengmianidle", 0.1f);
            gameObject.SetActive(false);
        });
    }

    ///进场
    public IEnumerator PlayRuping()
    {

        gameObject.SetActive(true);
        transform.rotation = Quaternion.Euler(0, 0, 0);
        animation.CrossFade("rupingmu", 0.1f);
        yield return new WaitForSeconds(0.1f);
        transform.position = inPos;
        yield return new WaitForSeconds(animation["rupingmu"].length);
        animation.CrossFade("fengmianidle", 0.1f);
    }

    ///转盘
    public IEnumerator PlayZhuanpan(int id)
    {
        animation.CrossFade("zhuanpan", 0.1f);
        // The panel is told the prize id 0.5 s into the clip. The second wait takes the remaining
        // length, so a 2 s clip runs 0.5 + 1.5 s before going back to idle.
        yield return new WaitForSeconds(0.5f);
        jubaopen_panel_Script.Instance.choujiangOK(id);
        yield return new WaitForSeconds(animation["zhuanpan"].length - 0.5f);
        animation.CrossFade("fengmianidle", 0.1f);

    }

    public IEnumerator PlayIdle()
    {
        animation.CrossFade("tanshou", 0.1f);
        yield return new WaitForSeconds(animation["tanshou"].length);
        animation.CrossFade("fengmianidle", 0.1f);
    }
}
