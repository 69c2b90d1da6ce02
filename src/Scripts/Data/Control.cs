/// <summary>
/// Six input commands: empty is 0, then jump, moveLeft, moveRight, moveStop, attack as 1–5.
/// </summary>
public enum Control{

	empty = 0,
	jump,
	moveLeft,
	moveRight,
	moveStop,
	attack,
}
