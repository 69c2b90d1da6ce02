/*
 * Bullet that adds a homing step to BulletBase's straight flight, applied only while the player's
 * current skin is active.
 */
using UnityEngine;

public class Bullet_boss_JN2bullet1 : BulletBase {

    public override void init(int atk, float speed, float angle, float time_life)
    {
        base.init(atk, speed, angle, time_life);
    }

    public override void Attack(GameObject obj, int atk)
    {
        base.Attack(obj, atk);
    }

    public override void Update()
    {
        base.Update();
        Zhuizong();
    }

    private void Zhuizong()
    {
        BattlePlayer bear = StageManager.Instance.GetPlayer();
        if (bear.GetCurrentSkin().transform.gameObject.activeSelf)
        {
            angle = UtilityManager.getAngle_radian(bear.transform.position.x, bear.transform.position.y, this.transform.position.x, this.transform.position.y);
            float distance =Vector3.Distance(this.transform.position, bear.transform.position);

            // The step scales with distance: at distance 4 the bullet shifts 4 units per second
            // along the angle from UtilityManager.getAngle_radian, plus 5 units per second toward
            // -x. angle is overwritten here but v3_speed from init is not, so the base motion
            // continues.
            this.transform.position = new Vector3(this.transform.position.x - distance * Mathf.Cos(angle) * Time.deltaTime - 5.0f * Time.deltaTime,
                this.transform.position.y - distance * Mathf.Sin(angle) * Time.deltaTime, this.transform.position.z);
            
        }
    }
}
