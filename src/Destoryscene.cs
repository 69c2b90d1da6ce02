/*
 * Toggles the camera between its normal and win views, both following the player: Type_Normal
 * switches to Type_Win and Type_Win switches back.
 */
using UnityEngine;

public class Destoryscene : MonoBehaviour
{

    public void ChangeCamera()
    {
        // LookAtOrgan, BossFight, BossDead and any other type leave the camera unchanged, so a
        // call during a boss fight has no effect.
        switch (CameraControl.Instance.cameraType)
        {
            case CameraLookType.Type_Normal:
                CameraControl.Instance.setCameraType(CameraLookType.Type_Win, StageManager.Instance.GetPlayer().transform, null); break;
            case CameraLookType.Type_LookAtOrgan:
                break;
            case CameraLookType.Type_BossFight:
                break;
            case CameraLookType.Type_BossDead:
                break;
            case CameraLookType.Type_Win:
                CameraControl.Instance.setCameraType(CameraLookType.Type_Normal, StageManager.Instance.GetPlayer().transform, null);
                break;
            default: break;
        }
    }
}
