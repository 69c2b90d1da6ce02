/*
 * Level-select camera dragged sideways with the mouse. While the button is held, speed follows the
 * drag. After release it decays toward zero, and x is always clamped between minX and maxX. Stop,
 * SetInitPos, FollowArrow and setCameraJoin zero speed first so leftover inertia does not fight a
 * reset or tween.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 选关摄像机 拖动地图 松手后带惯性
/// </summary>
public class CameraInertiaMove : MonoBehaviour
{
    public static CameraInertiaMove Instance;

    public float minX = 0;
    public float maxX = 100;
    public float damping = 5;
    private Vector3 initPos;
    private Vector3 lastMouse;
    private float speed;

    void Awake()
    {
        Instance = this;
        initPos = transform.localPosition;
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // This is skipped on the press frame because lastMouse is stale. For example, a 10 px
            // drag in 0.02 s gives 10 × 0.05 / 0.02 = 25 units per second, moving opposite to the
            // drag.
            if (!Input.GetMouseButtonDown(0))
            {
                speed = (lastMouse.x - Input.mousePosition.x) * 0.05f / Time.deltaTime;
            }
            lastMouse = Input.mousePosition;
        }
        else
        {
            // With damping 5 at 60 fps, about 8% of the speed is lost per frame.
            speed = Mathf.Lerp(speed, 0, damping * Time.deltaTime);
        }
        // Below 0.01 the camera no longer moves, though speed keeps decaying.
        if (Mathf.Abs(speed) > 0.01f)
        {
            Vector3 p = transform.localPosition;
            p.x = Mathf.Clamp(p.x + speed * Time.deltaTime, minX, maxX);
            transform.localPosition = p;
        }
    }

    public void Stop()
    {
        speed = 0;
    }

    public void SetInitPos()
    {
        Stop();
        transform.localPosition = initPos;
    }

    //摄像机移到选关箭头处
    public void FollowArrow(Transform arrow)
    {
        Stop();
        transform.DOLocalMoveX(Mathf.Clamp(arrow.position.x, minX, maxX), 0.5f);
    }

    //进入关卡时摄像机推进
    public void setCameraJoin()
    {
        Stop();
        transform.DOLocalMove(transform.localPosition + new Vector3(0, -2, 5), 3f);
    }
}
