/*
 * Animates one map boss chosen by bossID: boss 0 uses an Animator and the others use legacy
 * Animation. init picks an idle or cleared pose from whether levelBean[11] has a star in normal
 * mode, and sets iscreat once a level at index 3 or above has a star. Update reruns init whenever
 * GameBean.levelType changes; levelType starts at -1, so the first frame always reruns it. Every
 * changetime seconds, boss_0 rolls a random action, and changeAction carries it out only in the
 * TYPE_XuanGuan camera state with iscreat set.
 */
using UnityEngine;
using System.Collections;

public class MapBoss : MonoBehaviour
{
    public int bossID;//0:无敌球，1：爪子，2：猩猩，
    private Animation animation;
    private Animator animator;
    float time = 0f;
    float changetime = 10f;//换动作间隔时间

    private int levelType = -1;

    /// <summary>
    /// Per-bossID offsets added to the dialog position in the 854×480 reference space.
    /// </summary>
    private int[][] bossDialogOffxy = new int[][] {
        new int[]{94,49},
        new int[]{7,84},
        new int[]{0,23}
    };
    private int[][] bossDialogOffxy2 = new int[][] { 
        new int[2],
        new int[2],
        new int[2]
    };
    
    // Use this for initialization
    void Start()
    {
        if (bossID == 0)
            animator = GetComponent<Animator>();
        else
            animation = GetComponent<Animation>();

        init();
    }

    private bool iscreat = false;
    void init()
    {
        // Scans from the end to find the highest starred level; iscreat becomes true only when
        // that index is above 2.
        for (int i = GameBean.levelBean.Count - 1; i >= 0; i--)
        {
            if (GameBean.levelBean[i].star > 0)
            {
                if (i > 2)
                {
                    iscreat = true;
                }
                break;
            }
        }
        // Index 11 is the twelfth level; a star there selects the cleared poses.
        if (GameBean.levelType == 0 && GameBean.levelBean[11].star > 0)
        {
            if (bossID == 0)
                animator.SetTrigger("idletostoryfinish");
            else if (bossID == 1)
                animation.CrossFade("die", 0.1f);
            else if (bossID == 2)
                animation.CrossFade("idle", 0.1f);
        }
        else
        {
            if (bossID == 0)
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.action_storyfinish"))
                    animator.SetTrigger("finishtoidle");
            if (bossID == 1)
                animation.CrossFade("idle02", 0.1f);
            else if (bossID == 2)
                animation.CrossFade("idle", 0.1f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (levelType != GameBean.levelType)
        {
            levelType = GameBean.levelType;
            init();
        }
        boss_0();
    }

    void boss_0() 
    {
        // The timer accumulates and resets to 0 after each roll, so one roll happens per 10 s.
        time += Time.deltaTime;
        if (time < changetime) 
        {
            return;
        }
        time = 0;

        if (GameBean.levelType == 0 && GameBean.levelBean[11].star > 0)
        {
            // After the twelfth level is cleared, each roll has a 50% chance of the cleared dialog
            // (action 3).
            if (Random.Range(0, 100) < 50)
            {
                changeAction(3);
            }
        }
        else
        {
            // 0–29 gives expression (30%), 30–69 gives dialog (40%) and 70–99 gives story (30%).
            int index = Random.Range(0, 100);
            if (index < 30)
            {
                changeAction(0);
            }
            else if (index < 70)
            {
                changeAction(1);
            }
            else if (index < 100)
            {
                changeAction(2);
            }
        }
    }

    //改变动作：0：表情，1：头顶文字，2：进入故事，3：通关后头顶文字
    void changeAction(int index)
    {
        // Every action, including the cleared dialog, needs the level-select camera state and
        // iscreat.
        if (CameraMotion.type != CameraMotion.StateType.TYPE_XuanGuan || !iscreat) return;
        switch (index)
        {
            case 0:
                if (bossID == 2)
                {
                    return;
                }
                // The integer Range excludes its maximum, so the expression index is 0, 1 or 2.
                int random = Random.Range(0, 3);
                GetComponentInChildren<BQ_Effect>().setPlayBQ(random);
                break;
            case 1:
                Vector3 screenPos = CameraMotion._instance.camera.WorldToScreenPoint(transform.position);
                // Converts screen pixels to the 854×480 reference; on a 1708-wide screen, x = 854
                // maps to 427. Positions outside that area open no dialog.
                float screenW = 854f / Screen.width;
                float screenH = 480f / Screen.height;
                Vector3 dialogPos = new Vector3(screenPos.x * screenW, screenPos.y * screenH, 0);
                
                if (dialogPos.x < 0 || dialogPos.x > 854 || dialogPos.y < 0 || dialogPos.y > 480) 
                {
                    break;
                }

                GameData.Instance.openBossDialog(bossID, 0, "",
                dialogPos.x + bossDialogOffxy[bossID][0],
                dialogPos.y + bossDialogOffxy[bossID][1]); 
                break;
            case 2:
                // Boss 2 has no story action; boss 1 runs its attack clip and then returns to
                // idle02.
                if (bossID == 0)
                {
                    animator.SetTrigger("idletostory");
                }
                else if (bossID == 1)
                {
                    StartCoroutine(boss1_toStory());
                }
                break;
            case 3:
                if (bossID == 2)
                {
                    return;
                }
                Vector3 clearedScreenPos = CameraMotion._instance.camera.WorldToScreenPoint(transform.position);
                float clearedScreenW = 854f / Screen.width;
                float clearedScreenH = 480f / Screen.height;
                Vector3 clearedDialogPos = new Vector3(clearedScreenPos.x * clearedScreenW, clearedScreenPos.y * clearedScreenH, 0);
                if (clearedDialogPos.x < 0 || clearedDialogPos.x > 854 || clearedDialogPos.y < 0 || clearedDialogPos.y > 480)
                {
                    break;
                }
                GameData.Instance.openBossDialog(bossID, 1, "",
                clearedDialogPos.x + bossDialogOffxy[bossID][0],
                clearedDialogPos.y + bossDialogOffxy[bossID][1]); 
                break;
            case 4:
                break;
            case 5:
                break;
        }
    }


    /// <summary>
    /// Waits one frame end so isPlaying reflects the new clip, then polls until it stops and
    /// crossfades back to idle02.
    /// </summary>
    IEnumerator boss1_toStory()
    {
        animation.CrossFade("attack02", 0.1f);
        yield return new WaitForEndOfFrame();
        while (animation.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        animation.CrossFade("idle02", 0.1f);
    }
}
