/*
 * Bear that shows skins and poses. SwitchSkin dresses it with the same id-to-accessory mapping as
 * MenuBearBase. PlayTrainPose plays the entrance clip, effect and sound that belong to an id from
 * 0 to 6. Update crossfades to idle0 whenever no clip is playing, so each pose ends back in idle.
 */
using UnityEngine;

public class UpdateBear : MenuBearBase
{
    public new Animation animation;
    public GameObject effect0;
    public GameObject effect1;
    public GameObject effect2;
    public GameObject effect3;
    public GameObject effect4;
    public GameObject effect5;
    public GameObject effect6;

    /// <summary>
    /// The sound started last. PlayTrainPose uses it to stop that sound and to avoid restarting the
    /// same one.
    /// </summary>
    private string curSound = string.Empty;

    void Start()
    {

    }

    void Update()
    {
        // This runs every frame, so idle0 starts on the first frame after any clip ends or when
        // nothing has been played yet.
        if (!animation.isPlaying)
        {
            animation.CrossFade("idle0", 0.1f);
        }
    }

    /// <summary>
    /// 配饰相关信息(新的结构)顺序商店中的顺序
    /// </summary>
    public void SwitchSkin(int id)
    {
        //关闭配饰
        hat.gameObject.SetActive(false);
        glass.gameObject.SetActive(false);
        shoesLeft.gameObject.SetActive(false);
        showRight.gameObject.SetActive(false);

        jHat.gameObject.SetActive(false);
        shield.gameObject.SetActive(false);

        nHat.gameObject.SetActive(false);

        hHat.gameObject.SetActive(false);
        hShowesRight.SetActive(false);
        hShowesLeft.SetActive(false);

        cGlass.SetActive(false);

        string mat = string.Empty;
        switch (id)
        {
            case 0:
                mat = "Jiemianxiong_bear0";
                break;
            case 1:
                mat = "Jiemianxiong_bear1";
                jHat.gameObject.SetActive(true);
                shield.gameObject.SetActive(true);
                break;
            case 2:
                mat = "Jiemianxiong_bear2";
                glass.gameObject.SetActive(true);
                break;
            case 3:
                mat = "Jiemianxiong_bear3";
                nHat.gameObject.SetActive(true);
                break;
            case 4:
                mat = "Jiemianxiong_bear4";
                hHat.gameObject.SetActive(true);
                hShowesRight.SetActive(true);
                hShowesLeft.SetActive(true);
                break;
            case 5:
                mat = "Jiemianxiong_bear5";
                hat.gameObject.SetActive(true);
                shoesLeft.gameObject.SetActive(true);
                showRight.gameObject.SetActive(true);
                break;
            case 6:
                mat = "Jiemianxiong_bear6";
                cGlass.SetActive(true);
                break;
        }
        render.material.mainTexture = Resources.Load<Texture>("Image/BearSkinMenu/" + mat);

    }

    /// <summary>
    /// 播放熊动画
    /// </summary>
    /// <param name="id">熊id</param>
    public void PlayTrainPose(int id)
    {
        // Every effect is turned off first, so only the effect for the chosen id is left on.
        effect0.SetActive(false);
        effect1.SetActive(false);
        effect2.SetActive(false);
        effect3.SetActive(false);
        effect4.SetActive(false);
        effect5.SetActive(false);
        effect6.SetActive(false);
        // Rewind resets every clip to its start, so the chosen clip begins from its first frame
        // even if it was the one already playing.
        animation.Rewind();
        string soundName = string.Empty;
        // Ids map to clip ruchang{id}, effect{id} and sound bear{id+1}. For example, id 3 plays
        // ruchang3, shows effect3 and uses sound bear4. For an id outside 0–6, no clip or effect
        // is chosen.
        switch (id)
        {
            case 0:
                animation.Play("ruchang0");
                soundName = "bear1";
                effect0.SetActive(true);
                break;
            case 1:
                animation.Play("ruchang1");
                soundName = "bear2";
                effect1.SetActive(true);
                break;
            case 2:
                animation.Play("ruchang2");
                soundName = "bear3";
                effect2.SetActive(true);
                break;
            case 3:
                animation.Play("ruchang3");
                soundName = "bear4";
                effect3.SetActive(true);
                break;
            case 4:
                animation.Play("ruchang4");
                soundName = "bear5";
                effect4.SetActive(true);
                break;
            case 5:
                animation.Play("ruchang5");
                soundName = "bear6";
                effect5.SetActive(true);
                break;
            case 6:
                animation.Play("ruchang6");
                soundName = "bear7";
                effect6.SetActive(true);
                break;
        }

        // Choosing the same id again replays the animation and effect but leaves its sound
        // running. A new id stops the previous sound before starting its own.
        if (!soundName.Equals(curSound))
        {
            Music.Instance().stopSound(curSound);
            Music.Instance().playSound(soundName);
            curSound = soundName;
        }
    }
}
