using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

public class heroShengji_panel_Script : MonoBehaviour {
    static TweenCallback  po;
    void Start()
    {
        // Keeps the HUD close button hidden while this panel is open.
        HUDControl.Instance.closeButton.SetActive(false);
    }

    void Update()
    {
    }
    public void close()
    {
        Music.Instance().playSound("sg_click");
        transform.GetChild(0).GetComponent<openZijiemian>().closeObj();

        // After closing, the camera moves back to cameraInitPos over 0.5 s, and its animator is
        // re-enabled only once that move completes.
        CameraMotion._instance.transform.DOLocalMove(CameraMotion._instance.cameraInitPos, 0.5f).OnComplete(delegate() {
            CameraMotion._instance.theAnimator.enabled = true;
        });
        InterfaceBear.instance.showHeroUp = false;
    }
}
