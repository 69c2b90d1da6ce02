/// <summary>
/// Three states, loop, trigger and stop, valued 0, 1 and 2.
/// </summary>
public enum Dici2{

	loop,
	trigger,
	stop
}
