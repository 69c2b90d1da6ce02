/// <summary>
/// Two buff effect kinds: Frost is 0 and Gas is 1.
/// </summary>
public enum BuffEffectEnum{

	Frost,
	Gas,
}
