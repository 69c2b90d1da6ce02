/*
 * Keeps a pooled effect on its target's position each frame. It returns itself to the pool through
 * EffectConsole once its time runs out or the target is gone or inactive.
 */
using UnityEngine;

public class FollowObjectEffect : MonoBehaviour {
    private GameObject followObj;
    private float removeTime;
    private FollowEffect type;

    public void init(GameObject followObj, FollowEffect type, float time) {
        this.followObj = followObj;
        this.type = type;
        this.removeTime = time;
        // Moves to the target at once instead of waiting for the first Update.
        if(followObj != null) {
            transform.position = followObj.transform.position;
        }
    }

    private void Update() {
        // Counts down every frame, so a time of 0 or less despawns on the first Update.
        removeTime -= Time.deltaTime;
        if(followObj == null || !followObj.active || removeTime <= 0) {
            EffectConsole.instance.remove(this.transform);
        } else {
            transform.position = followObj.transform.position;
        }
    }
}
