/*
 * Spawns visual effects from the "eff_pool" pool, choosing the prefab by the enum name of the
 * effect type. The pool despawns plain effects after a delay. Follow effects carry a
 * FollowObjectEffect that tracks a target and asks this console to despawn it.
 */
using UnityEngine;
using PathologicalGames_FH;

public class EffectConsole : MonoBehaviour {
    /// <summary>
    /// This is set in Awake, so the most recently awakened console is the one other code reaches.
    /// </summary>
    public static EffectConsole instance;
    public SpawnPool sPool;
    public void Awake() {
        instance = this;
    }

    void Start() {
        // The pool is fetched in Start, so spawn calls made before Start find a null pool.
        sPool = PoolManager.Pools["eff_pool"];
    }
    public void remove(Transform tf) {
        sPool.Despawn(tf);
    }

    public void OnDestroy() {
        sPool.DespawnAll();
    }
    
    /// <summary>
    /// 添加特效
    /// </summary>
    /// <returns>The eff.</returns>
    /// <param name="v3">V3.</param>
    /// <param name="type">Type.</param>
    /// <param name="removeTime">Remove time.</param>
    public GameObject addEff( Vector3 v3 , EffType type , float removeTime = 1.5f ) {
        Transform effTF = null;
        effTF = sPool.Spawn(type.ToString());
        effTF.position = v3;
        effTF.gameObject.SetActive(true);
        // Schedules the despawn after removeTime seconds, 1.5 by default, and the returned object
        // goes back to the pool at that point.
        sPool.Despawn(effTF, removeTime);
        return effTF.gameObject;
    }
    
    public FollowObjectEffect addFollowEff( GameObject gobj , FollowEffect type , float removeTime ) {
        Transform effTF = null;
        // No timed despawn is set here. The spawned prefab must carry FollowObjectEffect, which
        // removes itself.
        effTF = sPool.Spawn(type.ToString());
        FollowObjectEffect script = effTF.GetComponent<FollowObjectEffect>();
        script.init(gobj, type, removeTime);
        effTF.gameObject.SetActive(true);
        return script;
    }
}
