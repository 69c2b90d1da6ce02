/*
 * Gear-driven bridge. A PlayerAttack hit spins the gear 180 degrees over 2 seconds and sets
 * isplaying to 1; while isplaying is 1, Update slides targetBridge along z toward a fixed stop.
 * The bridge's collider is off while it is more than 0.1 from that stop and on once it arrives.
 * When the spin ends, isplaying returns to 0 and pauses the bridge, and the gear resets and
 * becomes hittable again.
 */
using DG.Tweening;
using UnityEngine;

public class Jg_Bridge : MonoBehaviour
{
    public enum state_Layer
    {
        one_two,
        two_three,
    }
    public Transform targetBridge;
    private Animation animation;
    public Transform gear;
    private BoxCollider box;
    private BoxCollider boxself;
    public state_Layer type;
    float bridge;
    int isplaying;
    // Use this for initialization
    void Start()
    {
        box = targetBridge.GetComponentInChildren<BoxCollider>();
        boxself = GetComponents<BoxCollider>()[0];
        // type picks the z stop: 5.8 for one_two, 24.6 otherwise.
        if (type == state_Layer.one_two)
        {
            bridge = 5.8f;
        }
        else
        {
            bridge = 24.6f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(targetBridge.position, new Vector3(targetBridge.position.x, targetBridge.position.y, bridge)) > 0.1f)
        {
            box.enabled = false;
            // Speed is isplaying units per second, so each 2-second spin moves the bridge at most
            // 2 units; e.g. from z 0 it takes three hits to reach 5.8.
            targetBridge.position = Vector3.MoveTowards(targetBridge.position, new Vector3(targetBridge.position.x, targetBridge.position.y, bridge), isplaying * Time.deltaTime);
        }
        else
        {
            box.enabled = true;
        }
    }
    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.PlayerAttack.ToString())
        {
            isplaying = 1;
            // The gear's own trigger is off during the spin, so extra hits can't restart the
            // tween.
            boxself.enabled = false;//设置齿轮组不可碰撞
            gear.transform.DORotate(new Vector3(0, 0, 180), 2).SetEase(Ease.Linear).OnComplete(() =>
            {
                isplaying = 0;
				gear.transform.eulerAngles = new Vector3(0,0,0);
                boxself.enabled = true;
            });
        }
    }
}
