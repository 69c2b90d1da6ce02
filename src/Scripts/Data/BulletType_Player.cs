/// <summary>
/// Player bullet kinds; its single member, Bullet_Player_XiChenQi_Pre, has value 0.
/// </summary>
public enum BulletType_Player{

	Bullet_Player_XiChenQi_Pre,
}
