using UnityEngine;

/// <summary>
/// 熊的皮肤基类 木棍熊 爪子熊 雨伞熊 吸尘器熊
/// </summary>
public class BearSkin : MonoBehaviour
{
    public Animation animation;
    public UnitFSM FSM;

    public virtual void Awake()
    {
        if (animation == null)
        {
            animation = GetComponent<Animation>();
        }
        FSM = new UnitFSM(transform.parent != null ? transform.parent.gameObject : gameObject);
    }

    public virtual void Update()
    {
        FSM.Update();
    }
}
