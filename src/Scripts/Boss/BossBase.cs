/*
 * Abstract base for bosses with two helpers. One adds an animation event that calls a named method
 * at a time in a clip. The other shows a floating damage number on a canvas that rises one unit
 * over 0.8 s and is then destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Boss基类
/// </summary>
public abstract class BossBase : MonoBehaviour
{
    protected int bossId;
    public int attack;

    protected abstract void Init();

    //动画事件 到时间调用boss自己的方法
    protected void RegistClipEvent(AnimationClip clip, string functionName, float time)
    {
        AnimationEvent evt = new AnimationEvent();
        evt.functionName = functionName;
        evt.time = time;
        // AddEvent adds to the clip itself, so registering the same event twice on one clip adds
        // it twice.
        clip.AddEvent(evt);
    }

    //飘血数字
    protected void CreatHitText(Canvas canvas, int value)
    {
        GameObject obj = new GameObject("hitText", typeof(RectTransform));
        obj.transform.SetParent(canvas.transform, false);
        obj.AddComponent<Text>().text = "-" + value;
        obj.transform.DOLocalMoveY(obj.transform.localPosition.y + 1, 0.8f);
        Destroy(obj, 0.8f);
    }
}
