/// <summary>
/// Four battle phases in declared order, None, Entry, Battle, Exit, valued 0–3.
/// </summary>
public enum BattleState{

	None,
	Entry,
	Battle,
	Exit,
}
