/*
 * A layer change between the depths in StageManager.Layer_Z. On entry it finds the layer nearest
 * the player's z and targets the next one when in zone 1, otherwise the previous one. Each frame
 * it moves along z at speed and returns to IDLE within 0.01 of the target.
 */
using UnityEngine;

/// <summary>
/// 换层 画面1走到后面一层 画面2走到前面一层
/// </summary>
public class StateCengji : StateJiguan {
    private float targetZ;

    public StateCengji (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        float[] layers = StageManager.Instance.Layer_Z;
        int i = 0;
        for (int k = 1; k < layers.Length; k++) {
            if (Mathf.Abs (layers [k] - battlePlayer.transform.position.z) < Mathf.Abs (layers [i] - battlePlayer.transform.position.z)) {
                i = k;
            }
        }
        // Example: layers {0,5,10} and z 4.8 give nearest index 1, so zone 1 targets 10 and other
        // zones target 0. At either end the clamp keeps the nearest layer.
        i = Mathf.Clamp (i + (battlePlayer.Huamian () == 1 ? 1 : -1), 0, layers.Length - 1);
        targetZ = layers [i];
        battlePlayer.moveDirection = Vector3.zero;
        battlePlayer.SetPlayerAnimation (ActionState.run01);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        float z = battlePlayer.transform.position.z;
        battlePlayer.characterController.Move (new Vector3 (0, 0, Mathf.MoveTowards (z, targetZ, battlePlayer.speed * Time.deltaTime) - z));
        if (Mathf.Abs (battlePlayer.transform.position.z - targetZ) < 0.01f) {
            unitFSM.ChangeState (U_STATE.IDLE);
        }
    }
}
