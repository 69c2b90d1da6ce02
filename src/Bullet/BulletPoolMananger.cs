using UnityEngine;
using PathologicalGames_FH;


public class BulletPoolMananger : MonoBehaviour
{

    public static BulletPoolMananger instance;

    public PathologicalGames_FH.SpawnPool sPool;


    public void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

        sPool = PathologicalGames_FH.PoolManager.Pools["bullet_pool"];//获得子弹池
    }

    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="tf">子弹</param>
    public void remove(Transform tf)
    {
        sPool.Despawn(tf);
    }

    public void OnDestroy()
    {
        sPool.DespawnAll();
    }

    /// <summary>
    /// 创建敌人子弹
    /// </summary>
    /// <param name="v3">生成位置</param>
    /// <param name="type"> 子弹类型</param>
    /// <param name="removeTime"> 延迟时间</param>
    /// <returns></returns>
    public GameObject addEnemyBullet(Vector3 v3, BulletType type, float removeTime = 999)
    {
        Transform tf = null;

        tf = sPool.Spawn(type.ToString());

        tf.position = v3;
        tf.gameObject.SetActive(true);

        if (removeTime < 990)
        {
            sPool.Despawn(tf, removeTime);
        }

        return tf.gameObject;
    }

    /// <summary>
    /// 创建玩家子弹
    /// </summary>
    /// <param name="v3">生成位置</param>
    /// <param name="type"> 子弹类型</param>
    /// <param name="removeTime"> 延迟时间</param>
    /// <returns></returns>
    public GameObject addPlayerBullet(Vector3 v3, BulletType_Player type, float removeTime = 999)
    {
        Transform tf = null;

        tf = sPool.Spawn(type.ToString());

        tf.position = v3;
        tf.gameObject.SetActive(true);

        if (removeTime < 990)
        {
            sPool.Despawn(tf, removeTime);
        }
        return tf.gameObject;
    }
}
