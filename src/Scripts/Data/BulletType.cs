/// <summary>
/// Twelve bullet kinds valued 0 to 11 in declared order; every name ends with _Pre.
/// </summary>
public enum BulletType{

	bullet_enemy_0_duqidan_Pre,
	bullet_bossBH_pugongdan_Pre,
	bullet_boss_gunlun_Pre,
	bullet_Jiguan_Shanghaizidan_Pre,
	bullet_iceBomb_Pre,
	Jg_gunqiu_Pre,
	Jg_gunqiu_z_Pre,
	Bullet_bear_Attackdan_Pre,
	bullet_boss_JN2bullet1_Pre,
	bullet_boss_JNbullet2_Pre,
	Bullet_LazerBomb_Pre,
	Bullet_LazerBombAttPlayer_Pre
}
