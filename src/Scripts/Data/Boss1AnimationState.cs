/// <summary>
/// Eight boss animation states valued 0 to 7, attack01 through idle.
/// </summary>
public enum Boss1AnimationState{

	attack01 = 0,
	attack02,
	attack03,
	attackread,
	attackidle,
	attackback,
	die,
	idle
}
