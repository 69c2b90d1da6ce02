/*
 * Runs the player's airborne state. Each frame it applies gravity, reads horizontal input and
 * facing, then checks exits in a fixed priority: cannon trigger, rings, attack, landing, path
 * tween, ladder. After that it handles the second jump, picks the rising or falling animation or
 * opens the umbrella, and moves the CharacterController. Entry can first run the setDoShouHui
 * coroutine, and UpdateState does nothing while triggerData.teiggerAttack is still set. The
 * canSwitach flag also freezes UpdateState while the landing coroutine plays the umbrella-close
 * animation; isOpen records whether the umbrella was opened during this jump.
 */
using UnityEngine;
using System.Collections;

public class StateUmbrellaJump : IState {
    /// <summary>
    /// Set by the first extra jump; ExitState clears it, so only one extra jump is allowed per stay
    /// in this state.
    /// </summary>
    protected bool _is2ndJump;
    enum UmbrellaJumpType {
        none,
        Jump1,
        Jump2,
        JumpDown,
    }
    /// <summary>
    /// True once the umbrella has been opened mid-air. It makes landing play the close animation,
    /// and it stops the falling branch from reopening the umbrella or replaying the fall animation.
    /// </summary>
    private bool isOpen;
    /// <summary>
    /// Public, so it is set from outside this class; a jump press consumes it for one more launch.
    /// </summary>
    public bool _isXuanYaJump;
    private UmbrellaBearWeapon umbrellaBearWeapon;
    private UmbrellaJumpType type;
    /// <summary>
    /// False while a landing transition is under way, so UpdateState applies no gravity, movement
    /// or state changes in that time.
    /// </summary>
    private bool canSwitach = true;

    public StateUmbrellaJump (UnitFSM fsm)
        : base (fsm) {
        LockTurnning = false;
    }

    /// <summary>
    /// Repeated calls with the current type return early, so an animation is started only when the
    /// type changes, not restarted every frame. ExitState does not reset type.
    /// </summary>
    private void setJumpType (UmbrellaJumpType newType) {
        if (type == newType)
            return;
        type = newType;
        switch (type) {
            case UmbrellaJumpType.Jump1:
                //跳起动画
                battlePlayer.SetPlayerAnimation (ActionState.jump01);
                break;
            case UmbrellaJumpType.Jump2:
                //跳起动画
                battlePlayer.SetPlayerAnimation (ActionState.jump02);
                break;
            case UmbrellaJumpType.JumpDown:
                // 下落动画
                battlePlayer.SetPlayerAnimation (ActionState.jumpdown01);
                break;
            default:
                break;
        }
    }
    public bool IsJumpAttack { get; set; }

    /// <summary>
    /// 锁定跳跃状态不允许转向
    /// </summary>
    /// <value><c>true</c> if is jump attack; otherwise, <c>false</c>.</value>
    public bool LockTurnning { get; set; }
    public override void EnterState (GameObject go) {
        base.EnterState (go);

        //修复2次跳双抖动bug
        InputManager.Stampede = false;
        umbrellaBearWeapon = battlePlayer.GetCurrentSkin().GetComponent<UmbrellaBearWeapon>();

        // With a pending trigger attack, the coroutine owns the launch: it sets the upward speed
        // and Jump1 itself after the swing animation ends.
        if (battlePlayer.triggerData.teiggerAttack) {
            battlePlayer.StartCoroutine (setDoShouHui ());
        } else {
            setJumpType (UmbrellaJumpType.Jump1);
        }
    }
    /// <summary>
    /// Plays the swing-return animation and polls once per frame until the skin's animation stops.
    /// Only then does it launch the jump and clear teiggerAttack, which lifts UpdateState's early
    /// return.
    /// </summary>
    IEnumerator setDoShouHui () {
        battlePlayer.SetPlayerAnimation (ActionState.bangqiugunshouhui);
        while (true) {
            if (!battlePlayer.GetCurrentSkin ().animation.isPlaying) {
                break;
            }
            yield return null;
        }
        if (battlePlayer.GetWeapon () == 0) {
            stickBearWeapon.HideHandBat ();
        }
        battlePlayer.moveDirection.y = battlePlayer.jumpSpeed;
        setJumpType (UmbrellaJumpType.Jump1);
        battlePlayer.triggerData.teiggerAttack = false;
    }
    public override void UpdateState (GameObject go) {
        base.UpdateState (go);
        if (!canSwitach)
            return;
        if (battlePlayer.triggerData.teiggerAttack) {
            return;
        }
        if (battlePlayer.triggerData.triggerDaPao) {
            unitFSM.ChangeState (U_STATE.DAPAO);
            return;
        }
        // 处理y轴方向上的移动
        if (battlePlayer.moveDirection.y >= 0) {
            battlePlayer.moveDirection.y -= battlePlayer.gravity * Time.deltaTime;
        } else if (InputManager.isUIJumpButtonDown) {
            if (GameRunSetting.getBearID () == (int)BearType.umbrella) {
                battlePlayer.moveDirection.y -= battlePlayer.gravity * Time.deltaTime * DebugVariable.umbrellaLaySpeed;
            } 
            else {
                battlePlayer.moveDirection.y -= battlePlayer.gravity * Time.deltaTime;
            }
        }
        else {
            battlePlayer.moveDirection.y -= battlePlayer.gravity * Time.deltaTime;
        }

        // 处理x轴方向的移动
        if (!LockTurnning) {
            battlePlayer.moveDirection.x = InputManager.GetAxis ("Horizontal") * battlePlayer.speed;
        }
        //角色转向
        int dir = battlePlayer.GetMoveDirectionX(battlePlayer.moveDirection.x);
        if (dir != 0) {
            battlePlayer.SetDirection(dir);
        }
        if (battlePlayer.triggerData.triggerRings == true) {
            battlePlayer.setInDiaoHuan ();
            return;
        }

        // 切换到攻击状态
        //攻击当键还是被按下，处理长按不释放
        if (InputManager.IsAttackButtonDown()) {
            // Weapons 2 and 3 go to ATTACK and weapon 0 to JUMP_ATTACK. Any other weapon value
            // ignores the button and keeps jumping.
            if (battlePlayer.GetWeapon () == 3 || battlePlayer.GetWeapon () == 2) {
                unitFSM.ChangeState (U_STATE.ATTACK);
                return;
            }
            if (battlePlayer.GetWeapon () == 0) {
                Debug.Log("普通攻击状态");
                unitFSM.ChangeState (U_STATE.JUMP_ATTACK);
                return;
            }
        }
        // Landing counts only while not rising. A locked jump hands its horizontal speed to the
        // idle state as inertia.
        if (battlePlayer.moveDirection.y <= 0 && battlePlayer.IsNearGround()) {
            if (LockTurnning) {
                StateIdle idle = (StateIdle)unitFSM.GetState (U_STATE.IDLE);
                idle.SetInertia (battlePlayer.moveDirection.x);
                unitFSM.ChangeState (U_STATE.IDLE);
                return;
            }
            if (battlePlayer.IsOnGround()) {
                // With direction ID 1 or 3 held on landing, an open umbrella is closed first and
                // the state then goes to idle through PlayPlayerIdle; otherwise the player goes
                // straight to running.
                if(InputManager.getDirID() == 1 || InputManager.getDirID() == 3){
                    if (isOpen) {
						battlePlayer.SetPlayerAnimation (ActionState.yusanshouhui);
                        canSwitach = false;
                        battlePlayer.StartCoroutine (PlayPlayerIdle ());
                        isOpen = false;
                        return;
                    } else {
                        canSwitach = false;
                        isOpen = false;
						unitFSM.ChangeState (U_STATE.RUN);
                        return;
                    }
                }
            }
            // Same landing handling without those directions, ending in idle.
            if (battlePlayer.IsOnGround()) {
                if (isOpen) {
					battlePlayer.SetPlayerAnimation (ActionState.yusanshouhui);
                    canSwitach = false;
                    battlePlayer.StartCoroutine (PlayPlayerIdle ());
                    isOpen = false;
                    return;
                } else {
                    canSwitach = false;
                    isOpen = false;
                    unitFSM.ChangeState (U_STATE.IDLE);
                    return;
                }
            }
        }
        if (battlePlayer.GetIsInThePathDoTween()) {
            unitFSM.ChangeState (U_STATE.DO_PATH);
            return;
        }
        //  梯子下滑
        if (!battlePlayer.IsOnGround() && battlePlayer.triggerData.triggerLadder && !battlePlayer.triggerData.xiatizi && InputManager.IsShang()) {
            unitFSM.ChangeState (U_STATE.TIZI);
            return;
        }

        // 跳跃规则：跳2次（1次二段），空中悬浮
        // 再次跳跃
        if (InputManager.IsJumpButtonDown() && !LockTurnning) {
            // The second jump and the xuanya re-jump can both fire on one press; both set the same
            // upward speed.
            if (!_is2ndJump && battlePlayer.isCanJump2) {
                _is2ndJump = true;
                battlePlayer.moveDirection.y = battlePlayer.jumpSpeed;
            }
            // 悬停后下砸再度跳起
            if (_isXuanYaJump) {
                _isXuanYaJump = false;
                battlePlayer.moveDirection.y = battlePlayer.jumpSpeed;
            }
        }

        // 切换跳跃动画
        if (battlePlayer.moveDirection.y > 0) {
            if (_is2ndJump) {
                setJumpType (UmbrellaJumpType.Jump2);
            } else {
                setJumpType (UmbrellaJumpType.Jump1);
            }
        } else if(!isOpen && GameRunSetting.getBearID () == (int)BearType.umbrella ){
			if (InputManager.isUIJumpButtonDown) {
				Debug.Log("伞打开缓缓下落");
				umbrellaBearWeapon.DisplayBackUmbrella();
				battlePlayer.SetPlayerAnimation(ActionState.yusanbachu);
				isOpen = true;
			}else{
				setJumpType(UmbrellaJumpType.JumpDown);
			}
        }

        // The controller moves by velocity times frame time after all branches that did not leave
        // the state.
        battlePlayer.characterController.Move (battlePlayer.moveDirection * Time.deltaTime);
    }
    /// <summary>
    /// Polls each frame until the close animation stops, then shows the back umbrella and switches
    /// to idle. Only after that does it set canSwitach back to true.
    /// </summary>
    IEnumerator PlayPlayerIdle () {
        while (true) {
            if (!battlePlayer.GetCurrentSkin().animation.IsPlaying (ActionState.yusanshouhui.ToString ())) {
                break;
            }
            yield return null;
        }
        umbrellaBearWeapon.DisplayBackUmbrella();
        unitFSM.ChangeState (U_STATE.IDLE);
        canSwitach = true;
    }
    /// <summary>
    /// Resets the jump flags and the umbrella flag so the next entry starts fresh.
    /// </summary>
    public override void ExitState (GameObject go) {
        base.ExitState (go);
        _is2ndJump = false;
        IsJumpAttack = false;
        LockTurnning = false;
        isOpen = false;
        battlePlayer.SetPlayerAnimation (ActionState.jingzhen);
        canSwitach = true;

        //修复2次跳双抖动bug
        InputManager.Stampede = false;
    }
    /// <summary>
    /// The per-bear hooks are empty; all of this state's behaviour is in EnterState, UpdateState
    /// and ExitState.
    /// </summary>
    protected override void StickBearEnter() {

    }
    protected override void StickBearUpdate() {

    }
    protected override void StickBearExit() {

        }
    protected override void FalculaBearEnter() {

    }
    protected override void FalculaBearUpdate() {

    }
    protected override void FalculaBearExit() {

    }
    protected override void UmbrellaBearEnter() {
        
    }
    protected override void UmbrellaBearUpdate () {

    }
    protected override void UmbrellaBearExit () {

    }
    protected override void CleanerBearEnter() {

    }
    protected override void CleanerBearUpdate() {

    }
    protected override void CleanerBearExit() {

    }
}
