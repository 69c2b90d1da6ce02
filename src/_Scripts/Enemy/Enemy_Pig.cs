/*
 * Drives a patrolling enemy through a per-frame state machine. Update first lets it fall until
 * grounded, then keeps its UI upright. While the player is dead or the HUD is paused, it forces
 * the idle-like B_PlayerDie state; otherwise UpDateAction dispatches on currentState. Every
 * transition goes through SetBState, which resets the shared timer, attTime and hasPlaySing and
 * picks an animation and a particle effect. Seeing the player moves it from idle and run patrol
 * into B_FaXian, then a charge, then a cooldown, while damage, cleaner capture and rock hits
 * arrive through the overridden base hooks.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public partial class Enemy_Pig : EnemyBase
{
    /// <summary>
    /// States used by UpDateAction and entered only through SetBState; none does nothing in either
    /// switch, and only B_Die refuses every later transition.
    /// </summary>
    enum BehaviourState
    {
        none=0,
        B_Idle = 1,
        B_Run = 2,
        B_Attack = 3,
        B_Die = 4,
        B_FaXian = 5,
        B_TakeAway=6,
        B_BigStone =7,
        B_AttackCD = 8,
        B_BearOnTheHead = 9,
        B_PlayerDie = 10
    }


    /// <summary>
    /// Set directly rather than through SetBState, so the idle effect and animation entry actions
    /// do not run for the first idle period.
    /// </summary>
    private BehaviourState currentState = BehaviourState.B_Idle;
    /// <summary>
    /// Chooses how SetDie tears the object down; HitByRock schedules its own Destroy instead of
    /// using byStone.
    /// </summary>
    private enum DieType
    {
        normal=0,
        byStone=1,
        byCleaner=2
    }

    /// <summary>
    /// Spawn x and patrol bounds, fixed once in Start; with patrolRadius 5 and spawn x 10, the pig
    /// turns back at x 5 and x 15.
    /// </summary>
    private float birthPoint;
    private float birthPointLeft;
    private float birthPointRight;
    /// <summary>
    /// Seconds spent in the current state, shared by DoIdle, DoRun and DoCD and cleared by every
    /// SetBState.
    /// </summary>
    private float timer = 0;
    /// <summary>
    /// Makes DoDie's teardown run once and makes UnAttack ignore hits after death.
    /// </summary>
    private bool hasDied = false;
    /// <summary>
    /// Stays false until MakeEnemyOnGround sees the controller grounded; until then Update does
    /// nothing else.
    /// </summary>
    private bool isGround = false;
    /// <summary>
    /// Set during a charge by a wall, the player, a ledge or the 1.5 s limit; the next AttackMove
    /// reads it to end the charge.
    /// </summary>
    private bool isHitObject = false;
    /// <summary>
    /// True while charging, so PlayerEnterTriggerBox cannot restart the B_FaXian sequence
    /// mid-charge.
    /// </summary>
    private bool inAttack = false;
    /// <summary>
    /// Lets DoIdle show its expression only once per idle period.
    /// </summary>
    private bool hasPlaySing = false;
    private float attSpeed = 10f;
    /// <summary>
    /// Charge duration counted by CountTimeOnAttcking and cleared by SetBState.
    /// </summary>
    private float attTime = 0;

    /// <summary>
    /// 巡逻半径
    /// </summary>
    [Header("巡逻范围")]
    public int patrolRadius = 5;

    /// <summary>
    /// Biaoqing
    /// </summary>
    [Header("表情")]
    public BQ_Effect bq_eff;
    /// <summary>
    /// Cached so DoIdle can rotate the expression to match the facing.
    /// </summary>
    private Transform bq_effTransform;

    public BearStampedeAttack pigHead;
    public EnemyTriggerBox pigEye;
    public EnemyAttack attBox; 
    public GameObject EnemyUI;
    public GameObject health;
    /// <summary>
    /// ShowEff indexes exactly elements 0 to 2, and element 0's parent is hidden on cleaner
    /// capture, so at least three entries are required.
    /// </summary>
    public ParticleSystem[] pigEff;
    private RaycastHit hit;
    /// <summary>
    /// One-bit mask for the Map layer, used by the ground probes in RayCast and RayCastOnAttacking.
    /// </summary>
    private LayerMask Map;

    /// <summary>
    /// Resets the per-life flags; called from Start.
    /// </summary>
    private void InitVariables()
    {
        isHitObject = false;
        inAttack = false;
        hasDied = false;
        isGround = false;
    }
    public override void Awake()
    {
        base.Awake();
        // id keys the hp lookup in Start, so Awake must set it first.
        id = 5;
        // Shifts the layer index into a bit mask, because Physics.Raycast takes a mask rather than
        // an index.
        Map = 1 << LayerMask.NameToLayer(MyData.Layer.Map.ToString());
    }

    public override void Start()
    {
        base.Start();
        InitVariables();

        // Starts facing -1; enemyDirection holds only the magnitude (2,0,0), and the facing
        // supplies the sign at each Move.
        SetEnemyDir(-1);
        birthPoint = transform.position.x;
        birthPointLeft = birthPoint - patrolRadius;
        birthPointRight = birthPoint + patrolRadius;
        speed = 2f;

        enemyDirection = new Vector3(speed, 0, 0);
        // Max hp is the table value for this id and level type scaled by the global multiplier;
        // for example, 100 scaled by 1.5 gives 150, and the slider is set to match.
        hpMax = DataEnemy.Instant.getHp(id,GameBean.levelType);
        hpMax *= GameRunSetting.enemyHP_AttPower();
        hp = hpMax;

        health.GetComponent<Slider>().maxValue = hpMax;
        health.GetComponent<Slider>().value = hpMax;
        

        bq_effTransform = bq_eff.GetComponent<Transform>();
    }
    void Update()
    {
        // Until landed, the pig only falls and no state logic runs.
        if (!isGround)
        {
            MakeEnemyOnGround();
            return;
        }
        // Once grounded, gravity is applied at a constant rate each frame instead of accumulating
        // velocity.
        if (!enemycharacterControl.isGrounded)
        {
            enemycharacterControl.Move(Vector3.down * gravity * Time.deltaTime);
        }

        EnemyUIAlwaysOrientScreen();

        // Player death or pause overrides the state machine except in the three terminal states.
        // While this condition holds, UpDateAction is skipped, so DoPlayerDie only runs after it
        // clears.
        if (battlePlayer.roleInfo.roleState == RoleState.Death||GameHUDControl.Instance.pause == 1)
        {
            if (currentState != BehaviourState.B_Die && currentState != BehaviourState.B_TakeAway && currentState != BehaviourState.B_BigStone)
            {
                SetBState(BehaviourState.B_PlayerDie);
                return;
            }
        }
        UpDateAction();
    }

    /// <summary>
    /// Runs one frame of the current state; the numbers are durations in seconds, so DoIdle(2)
    /// switches to B_Run after 2 s.
    /// </summary>
    private void UpDateAction()
    {
        switch (currentState)
        {
            case BehaviourState.none:
                break;
            case BehaviourState.B_Idle:
                DoIdle(2);
                break;
            case BehaviourState.B_Run:
                DoRun(2);
                break;
            case BehaviourState.B_Attack:
                DoAttack();
                break;
            case BehaviourState.B_Die:
                DoDie(ref hasDied);
                break;
            case BehaviourState.B_FaXian:
                DoFaXian();
                break;
            case BehaviourState.B_TakeAway:
                DoCleaner();
                break;
            case BehaviourState.B_BigStone:
                DoAttByStone();
                break;
            case BehaviourState.B_AttackCD:
                DoCD(2);
                break;
            case BehaviourState.B_BearOnTheHead:
                DoBearOnTheHead();
                break;
            case BehaviourState.B_PlayerDie:
                DoPlayerDie();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Accumulates falling speed in enemyDirection.y and moves by it each frame. It zeroes that
    /// speed on landing so later horizontal moves have no vertical part.
    /// </summary>
    private void MakeEnemyOnGround()
    {
        if (!enemycharacterControl.isGrounded)
        {
            enemyDirection.y -= gravity * Time.deltaTime;
            enemycharacterControl.Move(new Vector3(0, enemyDirection.y * Time.deltaTime, 0));
        }
        else
        {
            enemyDirection.y = 0;
            isGround = true;
        }
    }

    private void DoPlayerDie()
    {
        if (battlePlayer.roleInfo.roleState != RoleState.Death)
        {
            SetBState(BehaviourState.B_Idle);
        }
         
    }

    /// <summary>
    /// Cooldown after a charge: the pig faces the player while visible. After time seconds, it
    /// re-enters B_FaXian if the player is still seen, otherwise it resumes patrol.
    /// </summary>
    private void DoCD(int time)
    {
        timer += Time.deltaTime;
        if (pigEye.seePlayer)
        {
            EnemyAlwaysOrientPlayer();
        }
        if (timer > time)
        {
            if (pigEye.seePlayer)
            {
                SetBState(BehaviourState.B_FaXian);
            }
            else
            {
                SetBState(BehaviourState.B_Run);
            }
        }
    }

    private void DoAttByStone()
    {
        StoneHitFlyOutSide();
    }

    /// <summary>
    /// Pulls the pig toward the cleaner's fire point. Beyond 1 unit it moves at 3 units/s and
    /// shrinks toward 0.3 scale, switching to moveAccelerate once scale x reaches 0.35. Within 1
    /// unit, or once accelerating at 15 units/s, SettingKilledByCleaner runs a single time.
    /// </summary>
    private void DoCleaner()
    {

        animation.Play(ActionStateEnemy.idle.ToString());
        if (currentMoveStage ==MoveStage.moveBegin)
        {
            if (Vector3.Distance(transform.position, cleanerBearBase.boxFirePoint.position) > 1.0f)
            {
                transform.position = Vector3.MoveTowards(transform.position, cleanerBearBase.boxFirePoint.position, 3f * Time.deltaTime);
                transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.3f, 0.3f, 0.3f), 3f * Time.deltaTime);
                if (transform.localScale.x <= 0.35f)
                {
                    currentMoveStage = MoveStage.moveAccelerate;
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, cleanerBearBase.boxFirePoint.position, 6.0f * Time.deltaTime);
                if (!isKillByCleaner)
                {
                    SettingKilledByCleaner();
                }
            }
           
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, cleanerBearBase.boxFirePoint.position, 15f * Time.deltaTime);
            if (!isKillByCleaner)
            {
                SettingKilledByCleaner();
                
            }
        }
       
    }

   
    /// <summary>
    /// Keeps facing the player until the current animation finishes, then clears the expression and
    /// starts the charge.
    /// </summary>
    private void DoFaXian()
    {
        EnemyAlwaysOrientPlayer();
        if (!animation.isPlaying)
        {
            bq_eff.setPlayBQ(0);
            SetBState(BehaviourState.B_Attack);
        }

    }

    /// <summary>
    /// hasDied is passed by ref, so setting it here sets the field and the teardown runs on the
    /// first B_Die frame only. Disabling the head, eye and attack box stops further contact.
    /// </summary>
    private void DoDie(ref bool hasDied)
    {
        if (!hasDied)
        {
            hasDied = true;
            pigHead.gameObject.SetActive(false);
            pigEye.gameObject.SetActive(false);
            attBox.gameObject.SetActive(false);

            SetDie(DieType.normal);
        }

    }

    /// <summary>
    /// Each B_Attack frame is one AttackMove step; inAttack stays true until the charge ends.
    /// </summary>
    private void DoAttack()
    {
        inAttack = true;
        AttackMove();
    }

    /// <summary>
    /// Patrols for time seconds, then goes back to B_Idle, so idle and run alternate while the
    /// player is unseen.
    /// </summary>
    private void DoRun(int time)
    {

        move();

        timer += Time.deltaTime;

        if (timer > time)
        {
            SetBState(BehaviourState.B_Idle);
        }
    }

    private void DoIdle(int time)
    {
        timer += Time.deltaTime;

        // time/2 is integer division, so with time 2 the expression plays once more than 1 s has
        // passed.
        if (timer > time/2&&!hasPlaySing)
        {
            hasPlaySing = true;
            bq_effTransform.rotation = GetEnemyDir() == 1 ? Quaternion.Euler(0, 0, 0) : Quaternion.Euler(0, 360, 0);
            bq_eff.setPlayBQ(2);
        }
        if (timer > time)
        {
            SetBState(BehaviourState.B_Run);
        }
        // Runs after the timer check, so seeing the player wins when both fire in one frame, and
        // it skips B_FaXian by going straight to B_Attack.
        if (pigEye.seePlayer)
        {
            SetBState(BehaviourState.B_Attack);
        }
    }


    /// <summary>
    /// Damage lowers hp and the slider. Reaching 0 clamps hp, reports one kill to both juqingScript
    /// and the HUD, and enters B_Die; a surviving hit flashes the mesh instead. The hit effect
    /// spawns before the hp check, so it appears even when hp is already 0.
    /// </summary>
    public override void UnAttack(int attack)
    {
        if (!hasDied)
        {
            EffectConsole.instance.addEff((pigHead).transform.position, EffType.EFF_enemy_shouji_Pre, 1.5f);
            if (hp <= 0)
                return;
            hp -= attack;
            health.GetComponent<Slider>().value = hp;
            CreatHitText(EnemyUI.transform.GetChild(0).GetComponent<Canvas>(), attack);
            if (hp <= 0)
            {
                hp = 0;
                juqingScript.Instance.setEnemy(1);
                health.GetComponent<Slider>().value = hp;
                GameHUDControl.Instance.setKillEnemy(1);
                SetBState(BehaviourState.B_Die);
            }
            else
            {
                showhit();
            }
        }
    }
    /// <summary>
    /// Stops running coroutines first so repeated hits restart the flash instead of overlapping
    /// toggles.
    /// </summary>
    private void showhit()
    {
        StopAllCoroutines();
        StartCoroutine(showHit());

    }
    /// <summary>
    /// Toggles the renderer at child 0/1 every 0.05 s. count reaches 11 before the break, giving 11
    /// toggles over about 0.55 s. An odd count would leave it hidden, so it is forced visible
    /// afterwards.
    /// </summary>
    IEnumerator showHit()
    {
        Renderer rendererTemp = this.transform.GetChild(0).GetChild(1).GetComponent<Renderer>();
        if (rendererTemp)
        {
            int count = 0;
            while (true)
            {
                count++;
                yield return new WaitForSeconds(0.05f);
                rendererTemp.enabled = !rendererTemp.enabled;
                if (count > 10)
                {
                    break;
                }
            }
            rendererTemp.enabled = true;
            yield return null;
        }

        else
            yield return null;
    }

    /// <summary>
    /// Applies the range turn-around before moving, then probes ahead so the next frame moves with
    /// any corrected facing.
    /// </summary>
    public override void move()
    {
        EnemyAlwaysMovingInRange();
        enemycharacterControl.Move((float)(GetEnemyDir()) * enemyDirection * Time.deltaTime);
        RayCast();


    }

    /// <summary>
    /// Turns around when a solid collider not tagged Enemy lies within 1 unit ahead at 0.5 above
    /// the feet. It also turns when no Map ground lies within 0.8 below a point 0.5 ahead.
    /// </summary>
    private void RayCast()
    {
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), new Vector3((float)(GetEnemyDir()), 0, 0), out hit, 1.0f))
        {
            if (!hit.collider.isTrigger)
            {
                if (hit.collider.tag != MyData.Tag.Enemy.ToString())
                    SetEnemyDir(GetEnemyDir() * (-1));
            }
        }
        if (!Physics.Raycast(new Vector3(transform.position.x + GetEnemyDir() * 0.5f, transform.position.y, transform.position.z), Vector3.down, out hit, 0.8f, Map))
        {
            SetEnemyDir(GetEnemyDir() * (-1));
        }

    }

    /// <summary>
    /// Points the facing back inward once x passes a bound; with bounds 5 to 15, a pig at x 15.02
    /// moving right is set to -1.
    /// </summary>
    private void EnemyAlwaysMovingInRange()
    {
        if (GetEnemyDir() == 1)
        {
            
            if (transform.position.x >= birthPointRight)
            {
                SetEnemyDir(-1);
                
            }
        }
        else
        {
            if (transform.position.x <= birthPointLeft)
            {
                SetEnemyDir(1);

            }
        }
    }

    /// <summary>
    /// Charge step: while unstopped, speed rises by 0.5 per frame, so after 10 frames it is 7,
    /// depending on frame rate. When the previous frame's probes set isHitObject, speed resets to 2
    /// and the cooldown starts. That frame still moves once and probes.
    /// </summary>
    private void AttackMove()
    {
        // The attack box is off during the charge and comes back when it ends; charge damage comes
        // from RayCastOnAttacking instead.
        attBox.gameObject.SetActive(false);
        if (!isHitObject)
        {
            speed += 0.5f;
            enemyDirection.x = speed;
        }
        else
        {
            speed = 2.0f;
            enemyDirection.x = speed;
            isHitObject = false;
            inAttack = false;
            SetBState(BehaviourState.B_AttackCD);
            attBox.gameObject.SetActive(true);
        }
        
        enemycharacterControl.Move((float)(GetEnemyDir()) * enemyDirection * Time.deltaTime);

        RayCastOnAttacking();
        CountTimeOnAttcking();
    }

    /// <summary>
    /// Any solid collider ahead ends the charge and flips the facing. If it is tagged Player, the
    /// player takes getATK() damage with the already flipped facing as direction. Missing floor
    /// ahead also ends the charge.
    /// </summary>
    private void RayCastOnAttacking()
    {
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z), new Vector3((float)(GetEnemyDir()), 0, 0), out hit, 1.0f))
        {
            if (!hit.collider.isTrigger)
            {
                isHitObject = true;

                SetEnemyDir(GetEnemyDir() * (-1));

                if (hit.collider.tag == MyData.Tag.Player.ToString())
                {
                    Debug.Log("<color=red>玩家受伤</color>");
                      battlePlayer.UnAttack(getATK(), GetEnemyDir());
                     battlePlayer.setUnAttackCount();
                }
            }
        }
        if (!Physics.Raycast(new Vector3(transform.position.x + GetEnemyDir() * 0.5f, transform.position.y, transform.position.z), Vector3.down, out hit, 0.8f, Map))
        {
            isHitObject = true;
            SetEnemyDir(GetEnemyDir() * (-1));
        }
    }

    /// <summary>
    /// Caps a charge at 1.5 s: past that, isHitObject is set and the facing flips, so the next
    /// AttackMove ends the charge.
    /// </summary>
    private void CountTimeOnAttcking()
    {
        attTime += Time.deltaTime;
        if (attTime > 1.5f)
        {
            isHitObject = true;
            SetEnemyDir(GetEnemyDir() * (-1));
        }
    }

    /// <summary>
    /// Reacts only outside a charge; B_FaXian then leads into B_Attack when its animation ends.
    /// </summary>
    public override void PlayerEnterTriggerBox()
    {
        if (!inAttack)
        {
            bq_eff.setPlayBQ(1);

            SetBState(BehaviourState.B_FaXian);
        }

    }

    public override void PlayerExitTriggerBox()
    {
    }

    /// <summary>
    /// Turns toward the player, treating equal x as left.
    /// </summary>
    private void EnemyAlwaysOrientPlayer()
    {

        if (battlePlayer.transform.position.x - transform.position.x <= 0)
        {
            if (GetEnemyDir() == 1)
            {
                SetEnemyDir(-1);
            }
            else
            {
                return;
            }
        }
        else if (battlePlayer.transform.position.x - transform.position.x > 0)
        {

            if (GetEnemyDir() == -1)
            {
                SetEnemyDir(1);
            }
            else
            {
                return;
            }
        }
    }

    private void EnemyUIAlwaysOrientScreen()
    {
        // Fixes the UI's world rotation each frame, whatever the pig's own rotation.
        EnemyUI.transform.rotation = Quaternion.identity;
    }

    public override int getATK()
    {
        return atkBase;
    }

    /// <summary>
    /// Re-entering the current state is ignored, so its timer is not reset, and nothing leaves
    /// B_Die. Each real change clears timer, attTime and hasPlaySing. B_TakeAway has no case, so it
    /// keeps the previous effect and animation.
    /// </summary>
    private void SetBState(BehaviourState newState)
    {
        if (currentState==newState||currentState==BehaviourState.B_Die)
        {
            return;
        }
        currentState = newState;
        timer = 0;
        attTime = 0;
        hasPlaySing = false;
        switch (currentState)
        {
            case BehaviourState.none:
                break;
            case BehaviourState.B_Idle:
                ShowEff(0);
                SetState(ActionStateEnemy.idle);
                break;
            case BehaviourState.B_Run:
                ShowEff(-1);
                SetState(ActionStateEnemy.run);
                break;
            case BehaviourState.B_Attack:
                ShowEff(2);
                SetState(ActionStateEnemy.attack);
                break;
            case BehaviourState.B_Die:
                ShowEff(-1);
                SetState(ActionStateEnemy.die);
                break;
            case BehaviourState.B_FaXian:
                ShowEff(1);
                SetState(ActionStateEnemy.faxian);
                break;
            case BehaviourState.B_AttackCD:
                ShowEff(0);
                SetState(ActionStateEnemy.idle);
                break;
            case BehaviourState.B_PlayerDie:
                ShowEff(0);
                SetState(ActionStateEnemy.idle);
                break;
            case BehaviourState.B_BigStone:
                ShowEff(-1);
                SetState(ActionStateEnemy.idle);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Normal death waits 2 s so the die animation can play; cleaner death waits 0.5 s and also
    /// hides the head and attack box.
    /// </summary>
    private void SetDie(DieType type)
    {
        switch (type)
        {
            case DieType.normal:
                Destroy(gameObject, 2f);
                break;
            case DieType.byStone:
                break;
            case DieType.byCleaner:
                Destroy(gameObject, 0.5f);
                pigHead.gameObject.SetActive(false);
                attBox.gameObject.SetActive(false);
                Music.Instance().playSound("sg_enemy_die");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Plays only pigEff[index] and stops the other two; -1 matches no index, so all three stop.
    /// </summary>
    private void ShowEff(int index)
    {
        if (index==-1)
        {
            for (int i = 0; i < 3; i++)
            {
                pigEff[i].Stop();
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (i==index)
            {
                pigEff[i].Play();
            }
            else
            {
                pigEff[i].Stop();
            }
        }
    }

    /// <summary>
    /// The kill counter depends on GameBean.levelType: type 1 reports to the HUD, and any other
    /// type reports to juqingScript.
    /// </summary>
    private void SettingKilledByCleaner()
    {
        isKillByCleaner = true;
        if (GameBean.levelType == 1)
        {
            GameHUDControl.Instance.setKillEnemy(1);
        }
        else
        {
            juqingScript.Instance.setEnemy(1);
        }
        this.StopAllCoroutines();
        SetDie(DieType.byCleaner);
    }

    /// <summary>
    /// Hides the attack box, head, eye, effect parent and shadow, then enters B_TakeAway so
    /// DoCleaner pulls the pig in.
    /// </summary>
    public override void DoSomethingHitByCleaner()
    {
        base.DoSomethingHitByCleaner();
        attBox.gameObject.SetActive(false);
        Debug.Log("吸尘器");
        pigHead.gameObject.SetActive(false);
        pigEye.gameObject.SetActive(false);
        pigEff[0].transform.parent.gameObject.SetActive(false);
        SetBState(BehaviourState.B_TakeAway);
        ShadowCaster.SetActive(false);
    }

    /// <summary>
    /// Ignored once hp is 0. Sets a launch vector of 3 per direction sideways, 5 up and -2 in z,
    /// which StoneHitFlyOutSide uses during B_BigStone. It then counts the kill, zeroes hp so
    /// further rocks are ignored, and destroys the object after 3 s.
    /// </summary>
    public override void HitByRock(int direction)
    {
        if (hp <= 0) return;
        enemyDirection = new Vector3(direction * 3, 1, -2);
        SetBState(BehaviourState.B_BigStone);
        enemyDirection.y = 5f;
        GameHUDControl.Instance.setKillEnemy(1);
        hp = 0;
        Destroy(gameObject, 3f);
    }
}
