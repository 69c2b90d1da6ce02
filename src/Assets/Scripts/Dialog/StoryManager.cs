/*
 * startStory loads a text file, keeps its non-blank lines as StoryScript entries and runs the
 * first. Each line gets a new GameObject with a StoryRunScript; nextScript destroys the previous
 * one before creating the next, and after the last line clears the static play and camera-lock
 * flags. Start plays the level's opening story when a downloaded or bundled file exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 剧情管理 读取剧情文件 逐行分发给StoryRunScript执行
/// </summary>
public class StoryManager : MonoBehaviour
{
    public static StoryManager instance;
    public static bool isPlayStory;
    public static bool isLockOnCamera;

    public StoryRunScript currentStory;

    private List<StoryScript> scripts = new List<StoryScript>();
    private int index;
    private string storyName;

    void Awake()
    {
        instance = this;
    }

    //进关卡 有本关的开场剧情就播放 (先找下载的 再找包里的)
    void Start()
    {
        string name = GameRunSetting.getStoryName();
        if (File.Exists(FrameworkInit.downPath + name + ".txt") || Resources.Load("Data/" + name, typeof(TextAsset)) != null)
        {
            startStory(name, true);
        }
    }

    public void startStory(string name, bool isPlay)
    {
        storyName = name;
        scripts.Clear();
        foreach (string line in MyTools.loadTxt(name).Split('\n'))
        {
            if (line.Trim().Length > 0)
            {
                scripts.Add(new StoryScript(line));
            }
        }
        // Starts at -1 because nextScript increments before indexing, so the first line run is
        // index 0.
        index = -1;
        isPlayStory = isPlay;
        nextScript();
    }

    public string getRunStoryName()
    {
        return storyName;
    }

    //执行下一行脚本 每行一个短命的执行类
    public void nextScript()
    {
        //等外部操作的行(waitactionend)自己不会结束 由这里销毁
        if (currentStory != null)
        {
            Destroy(currentStory.gameObject);
        }
        index++;
        if (index >= scripts.Count)
        {
            isPlayStory = false;
            isLockOnCamera = false;
            currentStory = null;
            return;
        }
        currentStory = new GameObject("story_" + index).AddComponent<StoryRunScript>();
        currentStory.run(scripts[index]);
    }
}
