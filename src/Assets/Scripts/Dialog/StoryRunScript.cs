/*
 * Runs one parsed story command on its own GameObject and then hands control back to the story
 * manager. run stores the command and opens the Update gate. Each frame Update calls doScript,
 * which either does an instant command and marks it finished at once, or starts one coroutine for
 * it, guarded by isPlay so it starts only once. A step ends when isFinish turns true: set inline,
 * by the coroutine itself, or by talkfinish when a dialog ends. Update then calls
 * StoryManager.nextScript and destroys this GameObject, so an instance serves a single command.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;


public class StoryRunScript : MonoBehaviour,TalkCallBack {

	/// <summary>
	/// The command being executed. Every handler reads its arguments from sScript.value by fixed
	/// index and parses numbers with the invariant culture, so "1.5" is read with a dot on any
	/// device locale.
	/// </summary>
	private StoryScript sScript;
	
	/// <summary>
	/// Set once the command's work is done; Update reacts to it in the same call it sees it, by
	/// calling next and then des.
	/// </summary>
	private bool isFinish;
	
	/// <summary>
	/// Stays false until run is called, so an instance created before run does nothing in Update.
	/// </summary>
	private bool isUpData;
	
	/// <summary>
	/// Set right after next so that des follows within the same Update call.
	/// </summary>
	private bool isDes;
	
	/// <summary>
	/// Guards the coroutine-based commands. Each coroutine sets it before its first yield, and
	/// StartCoroutine runs the body up to that yield before returning, so the next frame's doScript
	/// sees true and does not start a second copy.
	/// </summary>
	private bool isPlay;

    /// <summary>
    /// Public copy of the command's type, set in run; doScript switches on sScript.scriptType, not
    /// on this field.
    /// </summary>
    public ScritType sType;

    /// <summary>
    /// Must be called before anything happens; it resets isFinish and isDes but leaves isPlay as it
    /// is.
    /// </summary>
    public void run(StoryScript sScript)
    {
		
        this.sScript = sScript;
        sType = this.sScript.scriptType;
        isFinish = false;
        isUpData = true;
        isDes = false;
    }

    void Update()
    {
        //如果没有需要执行的脚本类，返回
        if (isUpData == false)
        {
            return;
        }
        //执行脚本
        doScript();
        // Checked after doScript in the same call, so commands that finish inline (start, end,
        // tips, give and the like) advance the story in the frame they run.
        if (isFinish)
        {
            // Advances before destroying. Unity defers Destroy until the end of the frame, so the
            // rest of this Update still runs.
            next();
            isDes = true;
        }
        if (isDes)
        {
            des();
        }
    }

    private void doScript()
    {
        if (isFinish == false)
        {
            // The cases fall into two groups: inline ones set isFinish directly, and the rest
            // start a coroutine only while isPlay is false.
            switch (sScript.scriptType)
            {
                case ScritType.empty:
                    break;
                // Brings in the bear with joinStory and stops joystick input; the matching end
                // case calls exitStory and can give input back.
                case ScritType.start:
                    isFinish = true;
                    UnityEngine.Debug.Log("RunScript:" + sScript.scriptType);
                    //召唤出熊熊来
                    StoryObjManager.instance.getObj("BattleBear",0).GetComponent<StoryObjBear>().joinStory();
                    //获取手柄控制权
                    InputManager.joystickStop();
                    break;
                case ScritType.end:
                    isFinish = true;
                    UnityEngine.Debug.Log("RunScript:" + sScript.scriptType);
                    StoryObjManager.instance.getObj("BattleBear",0).GetComponent<StoryObjBear>().exitStory();

                    // For story "s_11_0" the camera keeps its current mode; every other story
                    // resets it to Type_Normal with no targets.
                    if (StoryManager.instance.getRunStoryName().Equals("s_11_0"))
                    {

                    }
                    else
                    {
                        CameraControl.Instance.setCameraType(CameraLookType.Type_Normal, null, null);
                    }

                    // When game_yindao is 101, the value the uistudyattack action sets from 100,
                    // input stays stopped at story end.
                    if(GameBean.game_yindao != 101)
                    {
                        InputManager.joystickPlay();
                    }
                    break;
                case ScritType.wait:
                    if (isPlay == false)
                    {
                        UnityEngine.Debug.Log("RunScript:" + sScript.scriptType);
                        //异步等待
                        StartCoroutine(s_wait(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)));
                    }
                    break;
                case ScritType.talk:
                    if (isPlay == false)
                    {
                        //异步
                        StartCoroutine(s_talk());
                    }
                    break;
                case ScritType.talk4obj:
                    if (isPlay == false)
                    {
                        //异步
                        StartCoroutine(s_talk4Obj());
                    }
                    break;
                case ScritType.screenon:
                    if (isPlay == false)
                    {
                        // value[0] is rounded to an int state and value[1] is read as a float
                        // time.
                        StartCoroutine(s_screenon(Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)), float.Parse(sScript.value[1], CultureInfo.InvariantCulture)));
                    }
                    break;
                case ScritType.creat:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_creat());
                    }
                    break;
                case ScritType.creat4obj:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_creat4obj());
                    }
                    break;
                case ScritType.creat4objxy:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_creat4objxy());
                    }
                    break;
                case ScritType.action:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_action());
                    }
                    break;
                case ScritType.action4idle:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_action4idle());
                    }
                    break;
                case ScritType.dir:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_dir());
                    }
                    break;
                case ScritType.move:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_move());
                    }
                    break;
                case ScritType.movey:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_movey());
                    }
                    break;
                case ScritType.hide:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_hide());
                    }
                    break;
                case ScritType.remove:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_remove());
                    }
                    break;
                case ScritType.movel:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_movel());
                    }
                    break;
                case ScritType.moveh:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_moveh());
                    }
                    break;
                case ScritType.cg:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_cg(Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture))));
                    }
                    break;
                case ScritType.win:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_win());//调用打败boss的win脚本
                    }
                    break;
                case ScritType.music:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_music(sScript.value[0]));//调用音乐脚本 
                    }
                    break;
                case ScritType.sound:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_sound(sScript.value[0]));//调用音效脚本 
                    }
                    break;
                case ScritType.size:
                    if (isPlay == false)
                    {
                        StartCoroutine(s_size());
                    }
                    break;
                case ScritType.tips:
                    // Opens the tip with value[0] and finishes at once, without waiting for the
                    // tip to close.
                    MyTips.Instance.openTips(sScript.value[0]);
                    isFinish = true;
                    break;
                case ScritType.cameramoveto:
                    if (!isPlay)
                    {
                        StartCoroutine(s_cameramoveto());
                    }
                    break;
                case ScritType.cameratoobj:
                    if (!isPlay)
                    {
                        StartCoroutine(s_cameratoobj());
                    }
                    break;
                case ScritType.camerafollow:
                    if (!isPlay)
                    {
                        StartCoroutine(s_camerafollow());
                    }
                    break;
                case ScritType.ui:
                    if (!isPlay)
                    {
                        StartCoroutine(s_ui());
                    }
                    break;
                case ScritType.uistate:
                    // Rounds value[0] (e.g. "2.6" gives 3) and passes it to moveUI with two zeros.
                    GameHUDControl.Instance.moveUI(Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)),0,0);
                    isFinish = true;
                    break;
                case ScritType.uiweapon:
                    if (!isPlay)
                    {
                        StartCoroutine(s_uiweapon());
                    }
                    break;
                case ScritType.uiimage:
                    if (!isPlay)
                    {
                        StartCoroutine(s_uiimage());
                    }
                    break;
                case ScritType.uiscreen:
                    // If value[0] rounds to 0 the heiping overlay opens; any other value closes
                    // it.
                    if (Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)) == 0)
                    {
                        GameHUDControl.Instance.openHeiping();
                    }else{
                        GameHUDControl.Instance.closeHeiping();
                    }
                    isFinish = true;
                    break;
                case ScritType.uiblack:
                    // Same rule for heitiao: 0 opens it, anything else closes it.
                    if (Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)) == 0)
                    {
                        GameHUDControl.Instance.openHeitiao();
                    }else{
                        GameHUDControl.Instance.closeHeitiao();
                    }
                    isFinish = true;
                    break;
                case ScritType.give:
                    // Builds a GiveItem from the rounded value[0] and value[1] and adds it to
                    // GameRunSetting.
                    GameRunSetting.addItem(new GiveItem(Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)),Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))));
                    isFinish = true;
                    break;
                case ScritType.otheraction:
                    if (!isPlay)
                    {
                        StartCoroutine(s_otheraction());
                    }
                    break;
                case ScritType.waitactionend:
                    if (!isPlay)
                    {
                        StartCoroutine(s_waitactionend());
                    }
                    break;
                case ScritType.setweapon:
                    // Sets the HUD weapon from the rounded value[0] and finishes inline.
                    GameHUDControl.Instance.setWuqi(Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)));
                    isFinish = true;
                    break;
						
					case ScritType.uitalk:
						if (!isPlay)
						{
							StartCoroutine(s_uitalk());
						}
						break;
            }
        }
    }

    //cg//
    private IEnumerator s_cg(int cgIndex)
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        isFinish = true;
    }

    //等待//
    private IEnumerator s_wait(float time)
    {
        isPlay = true;
        yield return new WaitForSeconds(time);
        isFinish = true;
    }
    //对话//
    private IEnumerator s_talk()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        // value[0..2] give the dialog position.
        Vector3 pos = new Vector3(float.Parse(sScript.value[0], CultureInfo.InvariantCulture), float.Parse(sScript.value[1], CultureInfo.InvariantCulture), float.Parse(sScript.value[2], CultureInfo.InvariantCulture));
        string txt = string.Empty;
        int talkType = 0;
        // value[3] decides the layout. If it is longer than one character it is the text itself
        // and talkType stays 0. If it is a single character it is the talkType and the text moves
        // to value[4]. E.g. "talk:0,1,0,2,Hi|Bye" gives type 2 and text "Hi|Bye".
        if (sScript.value[3].Length > 1)
        {
            txt = sScript.value[3];
        }
        else
        {
            talkType = Mathf.RoundToInt(float.Parse(sScript.value[3], CultureInfo.InvariantCulture));
            txt = sScript.value[4];
        }
        // Each '|' separates one dialog line, so "Hi|Bye" shows two lines. The text cannot hold
        // commas because StoryScript has already split the values on them.
        string[] talkData = txt.Split('|');
        // The step stays unfinished until the dialog ends and calls talkfinish.
        DialogManager.Instance.CreatDialog(pos, talkData, talkType).SubscribeDialogOverEvent(talkfinish);
    }
    //对话-跟随//
    private IEnumerator s_talk4Obj()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        // The anchor is the current position of the story object named value[0] with index
        // value[1]; value[2..4] are added to it.
        Vector3 obj_v3 = StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).transform.position;
        Vector3 pos = new Vector3(float.Parse(sScript.value[2], CultureInfo.InvariantCulture), float.Parse(sScript.value[3], CultureInfo.InvariantCulture), float.Parse(sScript.value[4], CultureInfo.InvariantCulture));
        string txt = string.Empty;
        int talkType = 0;
        // Same text rule as s_talk, shifted by two: value[5] is either the text or a one-character
        // talkType, with the text then in value[6].
        if (sScript.value[5].Length > 1)
        {
            txt = sScript.value[5];
        }
        else
        {
            talkType = Mathf.RoundToInt(float.Parse(sScript.value[5], CultureInfo.InvariantCulture));
            txt = sScript.value[6];
        }
        string[] talkData = txt.Split('|');
        DialogManager.Instance.CreatDialog(obj_v3 + pos, talkData, talkType).SubscribeDialogOverEvent(talkfinish);

    }
	
		//ui对话-跟随//
    private IEnumerator s_uitalk()
    {
			isPlay = true;
			yield return new WaitForEndOfFrame();
			
			// Logs the argument count and each argument before building the dialog.
			Debug.Log("sScript.value.Length===================="+sScript.value.Length);
			for(int a=0;a<sScript.value.Length;a++){
				Debug.Log(sScript.value[a]);
			}
			
			// value[0] is the name passed to the dialog and value[1] holds the '|'-separated
			// lines; finishing again comes through talkfinish.
			string name = sScript.value[0];
			
			string txt = sScript.value[1];

			string[] talkData = txt.Split('|');
			BlackBgDialogCtr.Instance.CreatDialog(name, talkData).SubscribeDialogOverEvent(talkfinish);

    }
    private IEnumerator s_screenon(int onState, float time)
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        isFinish = true;
    }
    private IEnumerator s_creat()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        // value[0], the rounded value[1] and three floats from value[2..4] are passed to creatObj.
        StoryObjManager.instance.creatObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture)), float.Parse(sScript.value[2], CultureInfo.InvariantCulture), float.Parse(sScript.value[3], CultureInfo.InvariantCulture), float.Parse(sScript.value[4], CultureInfo.InvariantCulture));
        isFinish = true;
    }
    private IEnumerator s_creat4obj()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        // Looks up the existing object value[2] with index value[3] and passes its GameObject to
        // creat4Obj with three zero floats; s_creat4objxy passes value[4..6] instead.
        StoryObjManager.instance.creat4Obj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture)), StoryObjManager.instance.getObj(sScript.value[2], Mathf.RoundToInt(float.Parse(sScript.value[3], CultureInfo.InvariantCulture))).gameObject, 0f, 0f, 0f);
        isFinish = true;
    }
    private IEnumerator s_creat4objxy()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        StoryObjManager.instance.creat4Obj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture)), StoryObjManager.instance.getObj(sScript.value[2], Mathf.RoundToInt(float.Parse(sScript.value[3], CultureInfo.InvariantCulture))).gameObject, float.Parse(sScript.value[4], CultureInfo.InvariantCulture), float.Parse(sScript.value[5], CultureInfo.InvariantCulture), float.Parse(sScript.value[6], CultureInfo.InvariantCulture));
        isFinish = true;
    }
    private IEnumerator s_action()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        // The per-object commands below share this lookup by value[0] and rounded value[1]; here
        // value[2] is the action name.
        StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).setAction(sScript.value[2]);
        isFinish = true;
    }
    private IEnumerator s_action4idle()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        // If value[2] rounds to 1 the flag is turned on; any other number turns it off.
        StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).setPlayEndToIdle(Mathf.RoundToInt(float.Parse(sScript.value[2], CultureInfo.InvariantCulture)) == 1);
        isFinish = true;
    }
    private IEnumerator s_dir()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).setDir(float.Parse(sScript.value[2], CultureInfo.InvariantCulture));
        isFinish = true;
    }
    private IEnumerator s_move()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        // The floats value[2] and value[3] are passed to setMove; movey, movel and moveh use the
        // same layout with their own setters.
        StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).setMove(float.Parse(sScript.value[2], CultureInfo.InvariantCulture), float.Parse(sScript.value[3], CultureInfo.InvariantCulture));
        isFinish = true;
    }
    private IEnumerator s_movey()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).setMoveY(float.Parse(sScript.value[2], CultureInfo.InvariantCulture), float.Parse(sScript.value[3], CultureInfo.InvariantCulture));
        isFinish = true;
    }
    private IEnumerator s_movel()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).setMoveL(float.Parse(sScript.value[2], CultureInfo.InvariantCulture), float.Parse(sScript.value[3], CultureInfo.InvariantCulture));
        isFinish = true;
    }
    private IEnumerator s_moveh()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).setMoveH(float.Parse(sScript.value[2], CultureInfo.InvariantCulture), float.Parse(sScript.value[3], CultureInfo.InvariantCulture));
        isFinish = true;
    }
    private IEnumerator s_hide()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).setHide();
        isFinish = true;
    }
    private IEnumerator s_remove()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        StoryObjBase sBase = StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture)));
        StoryObjManager.instance.removeStoryObj(sBase);
        sBase.remove();

        isFinish = true;
    }
    private IEnumerator s_size()
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).setSize(float.Parse(sScript.value[2], CultureInfo.InvariantCulture));
        isFinish = true;
    }
	private IEnumerator s_music(string m_name)
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        Music.Instance().playMusic(m_name);
        isFinish = true;
    }
    private IEnumerator s_sound(string s_name)
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        Music.Instance().playSound(s_name);
        isFinish = true;
    }
    private IEnumerator s_win()//定义一个打败Boss脚本
    {
        isPlay = true;
        yield return new WaitForEndOfFrame();
        GameHUDControl.Instance.openWin();
        isFinish = true;
    }
    private IEnumerator s_cameramoveto()
    {
        isPlay = true;
        // The camera commands set StoryManager.isLockOnCamera before their first yield.
        StoryManager.isLockOnCamera = true;
        yield return new WaitForEndOfFrame();
    }
    private IEnumerator s_cameratoobj()
    {
        isPlay = true;
        StoryManager.isLockOnCamera = true;
        yield return new WaitForEndOfFrame();
        // value[0] and value[1] pick the target; value[2..7] are rounded to ints and value[8] is a
        // float time, all passed to setStoryMoveRotate.
        Transform tra_tag = StoryObjManager.instance.getObj(sScript.value[0], Mathf.RoundToInt(float.Parse(sScript.value[1], CultureInfo.InvariantCulture))).transform;
        CameraControl.Instance.setStoryMoveRotate(Mathf.RoundToInt(float.Parse(sScript.value[2], CultureInfo.InvariantCulture)), Mathf.RoundToInt(float.Parse(sScript.value[3], CultureInfo.InvariantCulture)),
             Mathf.RoundToInt(float.Parse(sScript.value[4], CultureInfo.InvariantCulture)), Mathf.RoundToInt(float.Parse(sScript.value[5], CultureInfo.InvariantCulture)),
             Mathf.RoundToInt(float.Parse(sScript.value[6], CultureInfo.InvariantCulture)), Mathf.RoundToInt(float.Parse(sScript.value[7], CultureInfo.InvariantCulture)), float.Parse(sScript.value[8], CultureInfo.InvariantCulture));
        CameraControl.Instance.setCameraType(CameraLookType.Type_NormalStory, tra_tag, null);
        // Waits the same value[8] seconds before finishing, so the next command starts after the
        // camera time, e.g. 2 s for "2".
        yield return new WaitForSeconds(float.Parse(sScript.value[8], CultureInfo.InvariantCulture));
        isFinish = true;

    }
    private IEnumerator s_camerafollow()
    {
        isPlay = true;
        StoryManager.isLockOnCamera = true;
        yield return new WaitForEndOfFrame();
        Transform tra_tag = null;
        GameObject obj_follow = StoryObjManager.instance.getFollowObj(sScript.value[0]);
        // For "BattleBear" the target is forced to null even if getFollowObj found an object.
        // Otherwise it is the found object's transform, or null when none was found.
        switch (sScript.value[0])
        { 
            case ("BattleBear"):
                tra_tag = null;
                break;
            default:
                tra_tag = (obj_follow == null) ? null : obj_follow.transform;
                break;
        }
        CameraControl.Instance.setCameraType(CameraLookType.Type_Normal, tra_tag, null);
        isFinish = true;
        
    }
    private IEnumerator s_ui()
    {
        isPlay = true;
        // value[0] chooses the change. 0 calls moveRightUI(0) and, on guanID 0 with levelType 0,
        // also moveWuqi(0). 1 calls moveWuqi(1) on that level and moveRightUI(1) elsewhere. 2 or
        // any other value changes nothing.
        switch (Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)))
        {
            case (0):
                GameHUDControl.Instance.moveRightUI(0);
                if (GameBean.guanID == 0 && GameBean.levelType == 0)
                {
                    GameHUDControl.Instance.moveWuqi(0);
                }
                break;
            case (1):
                if (GameBean.guanID == 0 && GameBean.levelType == 0)
                {
                    GameHUDControl.Instance.moveWuqi(1);
                }
                else
                {
                    GameHUDControl.Instance.moveRightUI(1);
                }
                break;
            case (2):
                //无操作
                break;
        }
        // isFinish is set before the coroutine's only yield, so it is already true when
        // StartCoroutine returns and Update advances in the same frame.
        isFinish = true;
        yield return null;
    }
    private IEnumerator s_uiweapon()
    {
        isPlay = true;
        GameHUDControl.Instance.openXinwuqi(Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)));
        // 0.5 s pass before polling starts; then pause is checked every 0.1 s, and the step
        // finishes once it reads 0.
        yield return new WaitForSeconds(0.5f);
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            if (GameHUDControl.Instance.pause == 0)
            {
                break;
            }
        }
        isFinish = true;
    }
    private IEnumerator s_uiimage()
    {
        isPlay = true;
        // Stops joystick input before opening the image for value[0]. Nothing here restarts input;
        // the end command does that unless game_yindao is 101.
        InputManager.joystickStop();
        GameData.openYindaotu(Mathf.RoundToInt(float.Parse(sScript.value[0], CultureInfo.InvariantCulture)), GameHUDControl.Instance.parent);
        // A fixed 1 s wait before the story continues.
        yield return new WaitForSeconds(1f);
        isFinish = true;
    }
    private IEnumerator s_otheraction()
    {
        isPlay = true;
        string otherActionName = sScript.value[0];
        // yield return 0 waits one frame before the action runs.
        yield return 0;
        switch (otherActionName)
        {
            case ( "bossup"):
                // A boss that is not Boss01 gets an "ActiveBoss" message instead; a Boss01
                // switches to idle and has bossSleep cleared.
                if (!(StageManager.Instance.boss is Boss01)) { StageManager.Instance.boss.SendMessage("ActiveBoss"); break; }
                ((Boss01)StageManager.Instance.boss).SwichIdle();
                ((Boss01)StageManager.Instance.boss).bossSleep = false;
                break;
            case ("bossfight"):
                // bossfight and bossstop only affect a Boss01; other bosses are left alone, but
                // the step still finishes.
                if (!(StageManager.Instance.boss is Boss01)) break;
                ((Boss01)StageManager.Instance.boss).SetFight(true);
                GameHUDControl.Instance.openBossHp(0);
                break;
            case ("bossstop"):
                if (!(StageManager.Instance.boss is Boss01)) break;
                ((Boss01)StageManager.Instance.boss).SetFight(false);
                break;
            case ("uistudyattack"):
                // The three checks run in order, but each raises game_yindao by one to a value
                // (101, 301, 401) that no later check matches, so at most one applies; e.g. 300
                // becomes 301 with weapon 2.
                if (GameBean.game_yindao == 100)
                {
                    GameBean.game_yindao = 101;
                    GameHUDControl.Instance.setWuqi(1);
                }
                if (GameBean.game_yindao == 300)
                {
                    GameBean.game_yindao = 301;
                    GameHUDControl.Instance.setWuqi(2);
                }
                if (GameBean.game_yindao == 400)
                {
                    GameBean.game_yindao = 401;
                    GameHUDControl.Instance.setWuqi(3);
                }
                // The attack button highlight runs for every game_yindao value, whether or not a
                // check matched.
                GameHUDControl.Instance.objGaoliang(0, GameHUDControl.Instance.att.transform);
                break;
        }
        // Action names that match no case skip the switch and just finish.
        isFinish = true;
    }
    private IEnumerator s_waitactionend()
    {
        isPlay = true;
        yield return 0;
    }
    //--------------//
    //跳转至下一步脚本
    private void next()
    {
        StoryManager.instance.nextScript();
    }
    //销毁分发脚本短命类
    private void des()
    {
        // Destroys the whole GameObject this component sits on, not just the component.
        Destroy(this.gameObject);
    }
    //抛出的信息接口【交互事件】
    #region TalkCallBack member
    public void talkfinish()
    {
        // Dialog-over callback subscribed by the talk, talk4obj and uitalk coroutines.
        isFinish = true;
    }
    #endregion
    public void cgfinish()
    {
        isFinish = true;
    }





}
