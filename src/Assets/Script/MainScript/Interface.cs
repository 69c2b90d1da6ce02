using UnityEngine;


/// <summary>
/// Hit interface.
/// </summary>
public interface HitInterface
{
    /// <summary>
    /// Hit the specified m.
    /// </summary>
    /// <param name="m">M.</param>
     void Hit(BattlePlayer m);
}


/// <summary>
/// Move interface.
/// </summary>
public interface MoveInterface
{
    /// <summary>
    /// Move the specified role.
    /// </summary>
    /// <param name="role">Role.</param>
    void Move(BattlePlayer role);
}


public interface IRoleSkill
{
    void AddHp();
    void SubtractHp();

    void AddSpeed();
    void SubtractSpeed();

    void AddPower();
    void SubtractPower();

    void Death();
}
 
public interface TalkCallBack
{
    void talkfinish();
}

interface IBoard
{
    void SetText(string str);
    string GetText();
}
