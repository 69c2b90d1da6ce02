/*
 * Runs one player's state machine. States are registered in a dictionary under a U_STATE key,
 * ChangeState exits the current state and enters the new one, and Update passes each frame to the
 * current state's UpdateState. Every state callback receives the owner object given to the
 * constructor.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UnitFSM {
    /// <summary>
    /// Each key holds one IState object, and the same object is reused every time that state is
    /// entered.
    /// </summary>
    private Dictionary<U_STATE, IState> unit_StateDic;
    private IState currentState;
    private U_STATE currentStateName;

    private GameObject owner;

    public U_STATE CurrentStateName {
        get {
            return currentStateName;
        }
    }

    /// <summary>
    /// This reads the dictionary by name, so after SubstituteState on the current key it returns
    /// the new object while currentState still holds the old one.
    /// </summary>
    public IState GetCurrentState () {
        return unit_StateDic [currentStateName];
    }
    /// <summary>
    /// 拥有者
    /// 就是玩家
    /// </summary>
    /// <value>The owner.</value>
    public GameObject Owner {
        get { return owner; }
    }
    public UnitFSM (GameObject o) {
        owner = o;
        unit_StateDic = new Dictionary<U_STATE, IState> ();
    }
    /// <summary>
    /// 初始化play所有状态，设置玩家状态
    /// </summary>
    protected virtual void InitFSM () {
    }

    /// <summary>
    /// 添加状态
    /// </summary>
    public void AddState (U_STATE ust, IState state) {
        // A duplicate key is logged and ignored, and the first registered state stays.
        if (unit_StateDic.ContainsKey (ust)) {
            Debug.LogError ("The state already existed" + ust + "  " + state.ToString ());
        } else {
            unit_StateDic.Add (ust, state);
        }
    }

    /// <summary>
    /// 用来改变的状态
    /// </summary>
    public void SubstituteState (U_STATE ust, IState state) {
        // Only existing keys are replaced; a missing key is logged and nothing is added.
        if (!unit_StateDic.ContainsKey (ust)) {
            Debug.LogError ("You are subsituting a state that doesn't existed");
        } else {
            unit_StateDic.Remove (ust);
            unit_StateDic.Add (ust, state);
        }
    }

    /// <summary>
    /// 修改状态的因子
    /// </summary>
    public IState GetState (U_STATE ust) {
        if (unit_StateDic.ContainsKey (ust)) {
            return unit_StateDic [ust];
        } else {
            return null;
        }
    }
    /// <summary>
    /// 切换状态
    /// </summary>
    public void ChangeState (U_STATE u_state) {
        if (currentState != null) {
            // Exit runs before the lookup, so an unregistered key throws KeyNotFoundException
            // after the old state has exited, and currentState stays the old object. Changing to
            // the current state runs its ExitState and EnterState again.
            currentState.ExitState (owner);
        }
        currentState = unit_StateDic [u_state];
        currentStateName = u_state;
        currentState.EnterState (owner);
    }

    /// <summary>
    /// 更新
    /// </summary>
    public void Update () {
        if (owner == null) {
            throw new System.ArgumentException ("Unit FSM has no owner");
        }
        // Nothing happens until the first ChangeState.
        if (currentState == null) {
            return;
        }
        currentState.UpdateState (owner);
    }
}
