/*
 * Shows one expression object at a time for two seconds: setPlayBQ swaps the active object and
 * restarts the timer, and Update hides it when time runs out.
 */
using UnityEngine;

public class BQ_Effect : MonoBehaviour
{
    public const int BQ_ShengQi = 0;
    public const int BQ_TanHao = 1;
    public const int BQ_YinYue = 2;

    public GameObject[] obj_AllBQ; // 这是所有BQ对象数组
    private int index; // 当前播放的索引，切换时先把该索引对应的对象设置为非激活，再激活新的索引对应的对象
    private float time;
    // 播放的时候声明索引，配置对应好的表情
    public void setPlayBQ(int playIndex)
    {
        obj_AllBQ[index].SetActive(false);
        index = playIndex;
        obj_AllBQ[index].SetActive(true);
        time = 2f;//持续播放2秒
    }


    public void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
            // Runs only on the frame the timer crosses zero.
            if (time <= 0)
            {
                obj_AllBQ[index].SetActive(false);
            }
        }
    }

}
