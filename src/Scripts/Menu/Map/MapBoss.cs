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
        time += Time.deltaTime;
        if (time < changetime) 
        {
            return;
        }
        time = 0;

        if (GameBean.levelType == 0 && GameBean.levelBean[11].star > 0)
        {
            if (Random.Range(0, 100) < 50)
            {
                changeAction(3);
            }
        }
        else
        {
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
        if (CameraMotion.type != CameraMotion.StateType.TYPE_XuanGuan || !iscreat) return;
        switch (index)
        {
            case 0:
                if (bossID == 2)
                {
                    return;
                }
                int random = Random.Range(0, 3);
                GetComponentInChildren<BQ_Effect>().setPlayBQ(random);
                break;
            case 1:
                Vector3 v = CameraMotion._instance.camera.WorldToScreenPoint(transform.position);
                float screenW = 854f / Screen.width;
                float screenH = 480f / Screen.height;
                Vector3 v2 = new Vector3(v.x * screenW, v.y * screenH, 0);
                
                if (v2.x < 0 || v2.x > 854 || v2.y < 0 || v2.y > 480) 
                {
                    break;
                }

                GameData.Instance.openBossDialog(bossID, 0, "",
                v2.x + bossDialogOffxy[bossID][0],
                v2.y + bossDialogOffxy[bossID][1]); 
                break;
            case 2:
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
                Vector3 v_1 = CameraMotion._instance.camera.WorldToScreenPoint(transform.position);
                float screenW_1 = 854f / Screen.width;
                float screenH_1 = 480f / Screen.height;
                Vector3 v2_1 = new Vector3(v_1.x * screenW_1, v_1.y * screenH_1, 0);
                if (v2_1.x < 0 || v2_1.x > 854 || v2_1.y < 0 || v2_1.y > 480)
                {
                    break;
                }
                GameData.Instance.openBossDialog(bossID, 1, "",
                v2_1.x + bossDialogOffxy[bossID][0],
                v2_1.y + bossDialogOffxy[bossID][1]); 
                break;
            case 4:
                break;
            case 5:
                break;
        }
    }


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
