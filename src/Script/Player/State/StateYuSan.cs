/*
 * Plays the umbrella-throw animation. On entry it calls CreatUmbrella, hides the back umbrella,
 * takes its tuning values from the hand umbrella's UmbrellaControl, zeroes horizontal speed and
 * starts rengyusan01. Each frame it checks the animation's progress and releases the hand umbrella
 * once. The release activates it, tweens it linearly by move_x in the facing direction and up by
 * DebugVariable.height over umbrellaControl.time, and unparents it. The state asks for idle once
 * the animation stops, and gravity still applies every frame.
 */
using UnityEngine;
using DG.Tweening;

public class StateYuSan : IState {
    /// <summary>
    /// Cleared on entry and set on release, so the umbrella is thrown once per entry.
    /// </summary>
    private bool yusan_creat;
    public UmbrellaControl umbrellaControl;

    private UmbrellaBearWeapon umbrellaBearWeapon;

    public StateYuSan (UnitFSM fsm)
        : base (fsm) {
    }
    public override void EnterState (GameObject go) {
        base.EnterState (go);
        yusan_creat = false;
        umbrellaBearWeapon =  battlePlayer.GetCurrentSkin().gameObject.GetComponent<UmbrellaBearWeapon>();
        umbrellaBearWeapon.CreatUmbrella();
        umbrellaBearWeapon.HideBackUmbrella();
        // The tween target and duration come from this component on the hand umbrella itself.
        umbrellaControl = umbrellaBearWeapon.GetHandUmbrella().GetComponent<UmbrellaControl>();

        battlePlayer.moveDirection.x = 0;
        battlePlayer.SetPlayerAnimation (ActionState.rengyusan01);
    }
    public override void ExitState (GameObject go) {
        base.ExitState (go);
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        //开一次
        if (!battlePlayer.GetCurrentSkin().animation.IsPlaying (ActionState.rengyusan01.ToString ())) {
            // This test does not return, so the rest of UpdateState still runs on that frame.
            unitFSM.ChangeState (U_STATE.IDLE);
        }
        // Progress is normalizedTime times 26, truncated: 0.45 gives 11.7, which becomes 11.
        // Release happens on the first frame whose value is at least 10. The 11 and 12 checks run
        // the same steps, and after any one fires, yusan_creat blocks the others.
        if ((int)(battlePlayer.GetCurrentSkin().animation[ActionState.rengyusan01.ToString()].normalizedTime * 26) == 11 && yusan_creat == false) {
            yusan_creat = true;
            umbrellaBearWeapon.handUmbrella.SetActive(true);
            // Stopping earlier tweens without completing them keeps two tweens from moving the
            // same transform.
            umbrellaBearWeapon.handUmbrella.transform.DOKill (false);
			umbrellaBearWeapon.handUmbrella.transform.DOLocalMove (new Vector3 (umbrellaControl.transform.position.x + battlePlayer.GetDirection () * umbrellaControl.move_x, umbrellaControl.transform.position.y + DebugVariable.height, umbrellaControl.transform.position.z), umbrellaControl.time).SetEase (Ease.Linear).OnComplete (Limit);
			// Detached so the thrown umbrella no longer follows the player's transform.
			umbrellaBearWeapon.handUmbrella.transform.parent = null;
		}
        if ((int)(battlePlayer.GetCurrentSkin().animation[ActionState.rengyusan01.ToString()].normalizedTime * 26) == 12 && yusan_creat == false) {
            yusan_creat = true;
            umbrellaBearWeapon.handUmbrella.SetActive(true);
            umbrellaBearWeapon.handUmbrella.transform.DOKill(false);
			umbrellaBearWeapon.handUmbrella.transform.DOLocalMove (new Vector3 (umbrellaControl.transform.position.x + battlePlayer.GetDirection () * umbrellaControl.move_x, umbrellaControl.transform.position.y + DebugVariable.height, umbrellaControl.transform.position.z), umbrellaControl.time).SetEase (Ease.Linear).OnComplete (Limit);
			umbrellaBearWeapon.handUmbrella.transform.parent = null;
		}
        if ((int)(battlePlayer.GetCurrentSkin().animation[ActionState.rengyusan01.ToString()].normalizedTime * 26) >= 10 && yusan_creat == false) {
            yusan_creat = true;
            umbrellaBearWeapon.handUmbrella.SetActive(true);
            umbrellaBearWeapon.handUmbrella.transform.DOKill(false);
			umbrellaBearWeapon.handUmbrella.transform.DOLocalMove (new Vector3 (umbrellaControl.transform.position.x + battlePlayer.GetDirection () * umbrellaControl.move_x, umbrellaControl.transform.position.y + DebugVariable.height, umbrellaControl.transform.position.z), umbrellaControl.time).SetEase (Ease.Linear).OnComplete (Limit);
			umbrellaBearWeapon.handUmbrella.transform.parent = null;
        }
        // With x zeroed on entry, this mostly adds vertical fall while the throw plays.
        battlePlayer.moveDirection.y -= Time.deltaTime * battlePlayer.gravity;
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
    }
    protected override void CleanerBearEnter() {

    }
    protected override void CleanerBearExit() {

    }
    protected override void CleanerBearUpdate() {

    }
    protected override void FalculaBearEnter() {

    }
    protected override void FalculaBearExit() {

    }
    protected override void FalculaBearUpdate() {

    }
    protected override void StickBearEnter() {

    }
    protected override void StickBearExit() {

    }
    protected override void StickBearUpdate() {

    }
    protected override void UmbrellaBearEnter() {
        
    }
    protected override void UmbrellaBearExit () {

    }
    protected override void UmbrellaBearUpdate() {

    }

    void Limit () {
    }
}
