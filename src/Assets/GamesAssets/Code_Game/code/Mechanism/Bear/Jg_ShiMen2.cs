/*
 * Drives a door through four states: bi and kai are resting states, while dakai and bihe play a
 * clip. Each frame act waits for that clip to finish, then moves dakai to kai and bihe to bi.
 * setState plays the clip named after the new state, turns the collider on in bi and turns it off
 * in kai. activation toggles only from a resting state, so calls made during motion are ignored.
 */
using DG.Tweening;
using UnityEngine;

public class Jg_ShiMen2 : OrganBase
{
    public enum ActionType{
        bi,
        bihe,
        dakai,
        kai
    }

    private ActionType type=ActionType.bi;
    public GameObject Men;
    BoxCollider boxCollider;
    public override void InitBase()
    {
        base.InitBase();
        animation = GetComponentInChildren<Animation>();
        if(animation == null){
            Debug.LogError(name+"=>InitBase() animation没有获取到");
        }
        // type already starts at bi, so setState would skip this; the clip is played directly, and
        // the collider keeps its component setting until a later return to bi.
        setAnimation(ActionType.bi.ToString());
        boxCollider = GetComponent<BoxCollider>();
        if(boxCollider == null){
            Debug.LogError(name+"=>InitBase() boxCollider没有获取到");
        }
    }

    public void Start()
    {
        InitBase();

    }
    public void Update()
    {
        act();
    }

    public void setState(ActionType aType){
        // Ignoring a repeat keeps the clip from restarting each time act or activation asks again.
        if(type == aType){
            return;
        }
        type = aType;
        setAnimation(aType.ToString());
        switch (type)
        {
            case ActionType.bi:
                boxCollider.enabled = true;
                break;
            case ActionType.bihe:
                break;
            case ActionType.kai:
                boxCollider.enabled = false;
                break;
            case ActionType.dakai:

                break;
            default:
                break;
        }
    }
    public override void activation()
    {
        if (type == ActionType.kai)
            setState(ActionType.bihe);
        else if (type == ActionType.bi)
            setState(ActionType.dakai);
    }
    public override void OrganActivationPlay(){
        
         if (type == ActionType.kai)
            setState(ActionType.bihe);
        else if (type == ActionType.bi)
            setState(ActionType.dakai);
    }
    public override void deactivation()
    {   
        Debug.Log(name+"=>deactivation()");
        // Forced even from bi, which replays the bihe clip and then settles back in bi.
        setState(ActionType.bihe);
    }
    public override void Dakai()
    {
        base.Dakai();
        setState(ActionType.dakai);
    }
    public override void act()
    {
        switch (type)
        {
            case ActionType.bi:
                break;
            case ActionType.bihe:
                if (animation.isPlaying == false)
                {
                    setState(ActionType.bi);
                }
                break;
            case ActionType.kai:
                break;
            case ActionType.dakai:
                if (animation.isPlaying == false)
                {
                    setState(ActionType.kai);
                }
                break;
            default:
                break;
        }
    }
    public override void Drop()
    {
        base.Drop();
    }
}
