/*
 * Runs the opening CG sequence over the main-city scene and then hands control to the menu and
 * guide flow. Awake and Start read FrameworkInit.Instance.isShowCg and the static counter i. Value
 * 0 on first entry plays four CG objects on a timeline driven by time, 1 jumps to the fourth, and
 * a later entry or value 2 destroys the whole root. Update blinks the continue prompt once the
 * fourth CG animation has finished. PlayNextCg4 checks the agreement, starts closeLogo, fades in
 * the city sprites and destroys the root after 2.5 seconds; OnDestroy then re-enables the city
 * camera.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CGControl : MonoBehaviour {
    /// <summary>
    /// Seconds since the first Update; PlayCgVideo compares against this total, not against its own
    /// start.
    /// </summary>
    private float time = 0;
    public GameObject[] CG;
    public Animator Cg4_animator;
    public GameObject image;
    public GameObject banhao;
    public GameObject kaishiyouxi;
    public GameObject jixu;
    public GameObject[] otherScene;
    public GameObject NextButton;
    public GameObject ZhuChengCamera;//其他场景的相机
    /// <summary>
    /// Static, so it survives reloading the scene; once nonzero, every later instance destroys its
    /// root in Start.
    /// </summary>
    private static int i;//用于判断是不是第一次播放
    public GameObject[] ZhuCheng_mingcheng;

    public GameObject top;
    /// <summary>
    /// Set true in PlayNextCg4.
    /// </summary>
    public static bool SeeCG;//用来控制金币只能进入游戏时增加一次，用于游戏首次CG
    [Header("是否展示cg")]
    public bool DisPlayCg = true;
    /// <summary>
    /// Counts frames since the continue prompt appeared; drives its blink.
    /// </summary>
    private int blinkFrame = 0;
	SpriteRenderer[] AllFadeInSprites;
    void Awake()
    {
        //游戏从商店或者从gaime场景返回进入之前cg体验结束过进
        if (FrameworkInit.Instance.isShowCg == 2)
        {
            i++;
            // Destroy takes effect at the end of the frame, so the rest of Awake still runs and
            // sets Instance.
            Destroy(transform.root.gameObject);
        }

        Instance = this;
        // The city camera stays off while the CG shows; OnDestroy turns it back on.
        ZhuChengCamera.SetActive(false);
        Debug.Log(i);
    }

    void Start()
    {
        TalkingDataControl.OnEvent_Once(0);
        blinkFrame = 0;
        jixu.SetActive(false);
        if (i == 0)
        {

            //游戏第一次进入播放cg
            top.SetActive(false);
            Music.Instance().playMusic("bg_cg");
            if (FrameworkInit.Instance.isShowCg == 0)
            {
                i++;
                SetOtherSceneState(false);
                // This loop's i is a local and leaves the static counter unchanged.
                for (int i = 0; i < CG.Length; i++)
                {
                    CG[i].gameObject.SetActive(false);
                }
                StartCoroutine(PlayCgVideo());
            }
            //游戏从其他场景非游戏场景进入
            else if (FrameworkInit.Instance.isShowCg == 1)
            {
                i++;
                NextButton.gameObject.SetActive(false);
                StartCoroutine(SkipOtherCg());
            }
            // Makes the city name sprites transparent so SpriteFadeIn can bring them in later.
            InitFadeInSprite();
        }
        else
        {
            top.SetActive(true);
            Destroy( transform.root.gameObject);
        }
    }

    void Update()
    {

        time += Time.deltaTime;
        if (Cg4_animator.gameObject.activeInHierarchy)
        {
            // The prompt appears only after the fourth CG clip has passed its end and banhao is
            // active.
            if (Cg4_animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1 && HUDControl.Instance.banhao.activeSelf && jixu != null)
            {
                jixu.SetActive(true);
                blinkFrame++;
                // Child shown while the count mod 20 is below 10: counts 1 to 9 on, 10 to 19 off,
                // 20 on again.
                if ((blinkFrame % 20) < 10)
                {
                    jixu.transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    jixu.transform.GetChild(0).gameObject.SetActive(false);
                }

            }
        }
    }


    public void openNext()
    {
        Destroy(jixu);
        StartCoroutine(HUDControl.Instance.openNext());


    }

    IEnumerator PlayCgVideo()
    {
        Debug.Log("CG1");
        PlayCg(0);
        // The thresholds are absolute: CG2 at 5.2 s, CG3 at 12 s, CG4 at 17 s and the logo at 20
        // s.
        yield return new WaitWhile(() => { return time < 5.2f; });
        Debug.Log("CG2");
        PlayCg(1);

        yield return new WaitUntil(() => { return time > 12; });
        Debug.Log("CG3");
        PlayCg(2);

        yield return new WaitUntil(() => { return time > 17; });



        SetOtherSceneState(true);

        NextButton.gameObject.SetActive(false);



        Debug.Log("CG4");
        TalkingDataControl.OnEvent_Once(1);
        PlayCg(3);

        yield return new WaitUntil(() => { return time > 20; });



        image.GetComponent<LogoComeIn>().ComeIn();
        banhao.GetComponent<RectTransform>().DOAnchorPosY(40, 0.5f);


    }

    //初始化主城场景
    void SetOtherSceneState(bool boo)
    {
        for (int i = 0; i < otherScene.Length; i++)
        {
            otherScene[i].gameObject.SetActive(boo);
        }
    }

    //播放cg
    void PlayCg(int index)
    {
        // Activates only CG[index]; an index outside the array hides them all.
        for (int i = 0; i < CG.Length; i++)
        {
            if (i != index)
            {
                CG[i].gameObject.SetActive(false);
            }
            else
            {
                CG[i].gameObject.SetActive(true);
            }
        }
    }

    public void PlayNextCg4()
    {
        // Nothing proceeds while HUDControl's duihao object is inactive; a tip is shown instead.
        if(!HUDControl.Instance.duihao.activeSelf){
            MyTips.Instance.openTips(image.transform.parent , "请先同意用户协议");
            return;
        }
        // Started on HUDControl so it keeps running after this root is destroyed 2.5 seconds
        // later.
        HUDControl.Instance.StartCoroutine(closeLogo());
        Cg4_animator.SetTrigger("NextCg");
        Destroy(transform.root.gameObject, 2.5f);
        TalkingDataControl.OnEvent_Once(2);
        //获取离线收益数据
        for (int i = 0; i < GameBean.jubaopenBean.Count; i++)
        {
            NoticePlat.Instance.CreatItem(GameBean.jubaopenBean[i].time, GameBean.jubaopenBean[i].num, GameBean.jubaopenBean[i].type);
        }
        SpriteFadeIn();
        SeeCG = true;



    }
    public IEnumerator closeLogo()
    {
        // The HUD panels are moved away only when ui_yindao is 0.
        if (GameBean.ui_yindao == 0)
        {
            HUDControl.Instance.topPanel.DOAnchorPosY(480, 0.3f);
            HUDControl.Instance.juesejiesuo.SetActive(false);
            HUDControl.Instance.wuqijiesuo.SetActive(false);
            HUDControl.Instance.bottomPanel.DOAnchorPosY(-120, 0.3f);


        }
        Music.Instance().playMusic("bg_menu");
        //或者启动首次游戏
        image.GetComponent<RectTransform>().DOAnchorPosY(400, 1);
        banhao.GetComponent<RectTransform>().DOAnchorPosY(-188, 1);
        kaishiyouxi.transform.DOKill();
        kaishiyouxi.GetComponent<RectTransform>().DOAnchorPosY(-188, 1);
        //判断下一个进入状态

        top.SetActive(true);

        yield return new WaitForSeconds(2.5f);
        // After the wait, listed values open that guide, 200 becomes 299 and is saved without
        // opening one, and any other value opens qiandao.
        if (GameBean.ui_yindao == 0)
        {
            HUDControl.Instance.openYindao(0);
        }
        else if (GameBean.ui_yindao == 100)
        {
            HUDControl.Instance.openYindao(100);
        }
        else if (GameBean.ui_yindao == 200)
        {
            GameBean.ui_yindao = 299;
            SaveData.save();
        }
        else if (GameBean.ui_yindao == 300)
        {
            HUDControl.Instance.openYindao(300);
        }
        else if (GameBean.ui_yindao == 400)
        {
            HUDControl.Instance.openYindao(400);
        }
        else if (GameBean.ui_yindao == 500)
        {
            HUDControl.Instance.openYindao(500);
        }
        else if (GameBean.ui_yindao == 600)
        {
            HUDControl.Instance.openYindao(600);
        }
        else
        {
            HUDControl.Instance.openQiandao();
        }
        GameData.Instance.setRenwu(8, 1);
    }



    public void SkipToCG4()
    {
        TalkingDataControl.OnEvent_Once(1);
        NextButton.gameObject.SetActive(false);
        // Stops PlayCgVideo so its timed steps cannot switch CGs after the skip.
        StopAllCoroutines();
        StartCoroutine(SkipOtherCg());
    }

    IEnumerator SkipOtherCg()
    {
        SetOtherSceneState(true);
        PlayCg(3);
        yield return new WaitForSeconds(2);
        image.GetComponent<LogoComeIn>().ComeIn();
        banhao.GetComponent<RectTransform>().DOAnchorPosY(40, 0.5f);
    }

    public void moveKaishiyouxi(){
        kaishiyouxi.GetComponent<RectTransform>().DOAnchorPosY(85, 0.5f);
    }

    void OnDestroy()
    {
        // The camera may already be destroyed while the scene unloads, hence the check.
        if (ZhuChengCamera != null)
        {
            ZhuChengCamera.SetActive(true);
        }
    }

	private int j;
	private int n;
	void InitFadeInSprite()
	{
		for (int i = 0; i < ZhuCheng_mingcheng.Length; i++) {
			// Without an includeInactive argument only active children are found here, while
			// SpriteFadeIn searches inactive ones too.
			AllFadeInSprites= ZhuCheng_mingcheng [i].GetComponentsInChildren<SpriteRenderer>();
			foreach (var item in AllFadeInSprites) {
				j++;
				item.GetComponent<SpriteRenderer>().color = new Color (1, 1, 1, 0);
			}
		}
		

	}
	/// <summary>
	/// 如果不是首次进入游戏
	/// </summary>
    void InitFadeInSprite_NotFirst()
    {
        Debug.Log("<color=#00FF00>CG相机</color>");
    }

    public static CGControl Instance = null;
    void SpriteFadeIn()
    {

		for(int i=0;i<ZhuCheng_mingcheng.Length;i++){
			AllFadeInSprites=ZhuCheng_mingcheng[i].GetComponentsInChildren<SpriteRenderer>(true);
			foreach (var item in AllFadeInSprites) {
				// Tweens each sprite to opaque white over 3 seconds.
				item.GetComponent<SpriteRenderer> ().DOColor (new Color(1,1,1,1), 3);
			}
		}
    }

}
