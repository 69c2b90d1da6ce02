/// <summary>
/// Sixteen camera look modes valued 0 to 15, with Type_None first at 0.
/// </summary>
public enum CameraLookType{

	Type_None,
	Type_Normal,
	Type_NormalFar,
	Type_NormalMiddle,
	Type_NormalStory,
	Type_LookAtOrgan,
	Type_Boss,
	Type_BossFight,
	Type_BossDead,
	Type_Win,
	Type_FirstPerson,
	Type_FirstPersonDoTweenPath,
	Type_Fixed,
	Type_RuChang,
	Type_ContinueTarget,
	Type_DoTweenPath,
}
