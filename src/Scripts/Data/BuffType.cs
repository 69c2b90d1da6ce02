/// <summary>
/// Two buff categories: EnhanceOrDamping is 0 and Harm is 1.
/// </summary>
public enum BuffType{

	EnhanceOrDamping,
	Harm,
}
