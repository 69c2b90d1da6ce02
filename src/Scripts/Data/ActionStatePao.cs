/// <summary>
/// Two action states: attack01 fixed at 0 and idle01 at 1.
/// </summary>
public enum ActionStatePao{

	attack01 = 0,
	idle01,
}
