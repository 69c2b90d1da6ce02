/*
 * Runs the bear through level scenes as xUnit facts: each fact spawns organs next to the bear
 * through Scenes, advances time with Host, and checks the bear's FSM state, the HUD hit points,
 * transforms, and the organs' effects and colliders. Every fact first calls Enter, which loads a
 * level and caches the HUD and player that the helpers read. Dispose then clears the static input
 * flags and run settings so they don't reach the next fact. Input is given as axis values and taps
 * on HUD buttons. Walk, Duogongneng, Idle and Lands wait on a condition through Host.RunUntil and
 * fail the fact if it returns false. Gone removes organs between sections so one section's
 * colliders can't act in the next.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class OrganTests : SceneTest
{
    /// <summary>
    /// Enter fills hud and bear; Hurt, State, At and the input helpers read them, so those helpers
    /// can only run after Enter.
    /// </summary>
    GameHUDControl hud;
    BattlePlayer bear;

    /// <summary>
    /// Loads level guan (3 unless given), caches the HUD and the player, then takes one Host.Run
    /// step before the fact begins placing organs.
    /// </summary>
    void Enter(int guan = 3)
    {
        EnterLevel(guan);
        hud = Object.FindObjectOfType<GameHUDControl>();
        bear = StageManager.Instance.GetPlayer();
        Host.Run(1);
    }

    public override void Dispose()
    {
        GameRunSetting.reset();
        // These InputManager flags are static, so without this reset a flag left set by one fact
        // would still be set in the next. For example, the belt section asserts that chuansongdai
        // is true. The chained assignment sets all five to false.
        InputManager.isUIJumpButtonDown = InputManager.lastTimeJumpButtonDown = InputManager.isUIAttackButtonDown = InputManager.duogongnengDown = InputManager.chuansongdai = false;
        InputManager.joystickPlay();
        base.Dispose();
    }

    /// <summary>
    /// Read fresh on each access from whichever skin is current, so checks between Host steps see
    /// state changes as they happen.
    /// </summary>
    U_STATE State => bear.GetCurrentSkin().FSM.CurrentStateName;

    /// <summary>
    /// Offsets from the bear's position at the moment of the call, not from where it spawned. Once
    /// the bear has been moved to At(0, 0, 8), a later At(0, 0, -8) puts it back on its first
    /// layer.
    /// </summary>
    Vector3 At(float x, float y = 0, float z = 0) => bear.transform.position + new Vector3(x, y, z);

    /// <summary>
    /// An empty path reads the component's own renderer; otherwise Find walks a slash-separated
    /// child path. mat picks the material slot, and ?. yields null instead of throwing when that
    /// slot has no texture.
    /// </summary>
    static string Tex(Component c, string path = "", int mat = 0) => (path == "" ? c.transform : c.transform.Find(path)).GetComponent<Renderer>().materials[mat].mainTexture?.name;

    [Fact]
    public void ChapterReskinsTheGroundAndOrgansAndTheChestPicksOneChest()
    {
        Enter();
        // guanID is changed after Enter. The expectations show each reskin reading the value
        // current at its spawn: 15 gives names ending "_2", and the ground spawned after 30 is set
        // gives "_3".
        GameBean.guanID = 15;
        // Each tuple holds the organ type, the child path and material slot passed to Tex, and the
        // expected texture name.
        var parts = new (System.Type t, string path, int mat, string tex)[] {
            (typeof(ChageCao), "", 1, "jg_cao_2"), (typeof(ChageDimian), "", 0, "jg_dimian_2"), (typeof(ChageDimian12), "c0", 0, "jg_paqiang_2"),
            (typeof(ChageDimian7), "", 0, "jg_tizi_2"), (typeof(ChageEnd01), "c0/c1", 1, "jg_end01_b_2"), (typeof(ChageEnd02), "c0/c2", 0, "jg_end02_2"),
            (typeof(ChageEnd03), "c0/c1", 0, "jg_end03_2"), (typeof(ChageStart), "c0", 1, "jg_cao_2"), (typeof(ChageStart01), "c0", 0, "jg_start01_2"),
            (typeof(ChageStart02), "c0", 0, "jg_start02_2") };
        // Reskin is generic, so each tuple's type is bound with MakeGenericMethod and invoked with
        // a null target, as a static method is called through reflection. GetMethod by name alone
        // throws if more than one Reskin exists.
        OrganBase[] made = parts.Select(p => (OrganBase)typeof(Scenes).GetMethod("Reskin").MakeGenericMethod(p.t).Invoke(null, new object[] { At(0) })).ToArray();
        Host.Run(1);
        for (int i = 0; i < parts.Length; i++) Assert.Equal(parts[i].tex, Tex(made[i], parts[i].path, parts[i].mat));
        GameBean.guanID = 30;
        ChageDimian ground = Scenes.Reskin<ChageDimian>(At(0));
        Host.Run(1);
        Assert.Equal("jg_dimian_3", Tex(ground));

        GameBean.guanID = 2;
        // With guanID 2 the chest picks index 2. Only child 2 of the first three is active, and
        // the "chest0" child shows "tex2". guanID 5 then gives index 4.
        Jg_Chest chest = Scenes.Chest(At(3));
        Host.Run(1);
        Assert.Equal(2, chest.chest);
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => chest.transform.GetChild(i).gameObject.activeSelf));
        Assert.Equal("tex2", Tex(chest, "chest0"));
        GameBean.guanID = 5;
        chest = Scenes.Chest(At(3));
        Host.Run(1);
        Assert.Equal(4, chest.chest);
        // With levelType 1, each of the 20 spawns is checked against one rule: an index below 3
        // shows exactly one of the first three children, and any other index shows none.
        GameBean.levelType = 1;
        for (int n = 0; n < 20; n++)
        {
            chest = Scenes.Chest(At(3));
            Host.Run(1);
            Assert.Equal(chest.chest < 3 ? 1 : 0, Enumerable.Range(0, 3).Count(i => chest.transform.GetChild(i).gameObject.activeSelf));
        }
    }

    // Refills the bar, runs, and returns the damage taken.
    int Hurt(float seconds)
    {
        hud.setHeroHp(1000);
        // The value is read back rather than assumed to be 1000, so the difference is measured
        // against what the HUD actually holds. A heal during the run would make the result
        // negative.
        int hp = hud.getHeroHp();
        Host.RunSeconds(seconds);
        return hp - hud.getHeroHp();
    }

    static void Gone(params Component[] cs)
    {
        // Destroys each component's whole root object. Unity's Object.Destroy only takes effect at
        // the end of the frame, so the following step is needed before the next section spawns in
        // the same place.
        foreach (Component c in cs) Object.Destroy(c.transform.root.gameObject);
        Host.Run(1);
    }

    // Stands in for an enemy of the enemies area: it counts the hits it takes.
    class Target : EnemyBase
    {
        /// <summary>
        /// hurt sums every attack value passed to UnAttack; rock keeps only the last dir given to
        /// HitByRock.
        /// </summary>
        public int hurt, rock;

        public override void UnAttack(int attack) { hurt += attack; }

        public override void HitByRock(int dir) { rock = dir; }
    }

    Target Enemy(Vector3 pos)
    {
        // A bare trigger box tagged "Enemy" with Target added, so a fact can read hits without a
        // real enemy.
        GameObject go = new GameObject("enemy", typeof(BoxCollider));
        go.tag = "Enemy";
        go.GetComponent<BoxCollider>().isTrigger = true;
        go.transform.position = pos;
        return go.AddComponent<Target>();
    }

    [Fact]
    public void HazardsHurtTheBearWithTheirKindsAttack()
    {
        Enter();
        // fire sits half a unit ahead on the bear's layer; far has the same x but is four units
        // deeper. Only fire is expected to play.
        Jg_Penhuo fire = Scenes.Penhuo(At(0.5f)), far = Scenes.Penhuo(At(0.5f, 0, 4));
        Assert.Equal(15, Hurt(0.8f));
        Assert.True(fire.eff.isPlaying && !far.eff.isPlaying);
        // After the hit from ahead the bear faces 1; later, the cannon three units behind leaves
        // it facing -1.
        Assert.Equal(1, bear.GetDirection());
        // The bear leaves the layer mid-burst: the flame's box goes off with the flame.
        bear.transform.position = At(0, 0, 8);
        Host.RunSeconds(1);
        Assert.False(fire.GetComponent<BoxCollider>().enabled);
        bear.transform.position = At(0, 0, -8);
        Gone(fire, far);

        // next is spawned first so it can be passed to linked. The camera is pointed at linked to
        // check that it returns to the bear once the burst has moved on to next.
        Jg_Penhuo_liandong next = Scenes.PenhuoLiandong(At(20)), linked = Scenes.PenhuoLiandong(At(0.5f), next);
        Host.Run(1);
        CameraControl.Instance.setCameraType(CameraLookType.Type_LookAtOrgan, linked.transform, linked.gameObject);
        Assert.Equal(15, Hurt(1));
        Assert.True(linked.eff_huo.isPlaying);
        Host.RunSeconds(2.5f);
        Assert.True(next.isOpen && !linked.isOpen);
        Assert.Same(bear.transform, CameraControl.Instance.target);
        Gone(next, linked);
        // Two that light each other: each waits its pause after every burst.
        next = Scenes.PenhuoLiandong(At(20));
        linked = Scenes.PenhuoLiandong(At(0.5f), next);
        // Pointing next.targettrans back at linked closes the loop, and activation on linked
        // starts it.
        next.targettrans = linked.transform;
        Host.Run(1);
        linked.activation();
        // next must still be dark 5.5 s after activation and must be burning by 6.5 s.
        Host.RunSeconds(5.5f);
        Assert.False(next.eff_huo.isPlaying);
        Host.RunSeconds(1);
        Assert.True(next.eff_huo.isPlaying);
        Gone(next, linked);

        // Both values of the zone flag must deal 20 within one second.
        foreach (bool zone in new[] { false, true })
        {
            Jg_Spear_Attack spear = Scenes.Spear(At(0, 3), zone);
            Assert.Equal(20, Hurt(1));
            Gone(spear);
        }
        // A looping spear held by a mechanism drops again once let go.
        Jg_Spear_Attack held = Scenes.Spear(At(0, 3, 4));
        Host.Run(2);
        held.OrganActivationPlay();
        Host.RunSeconds(2.5f);
        held.OrganActivationStop();
        Host.RunSeconds(0.6f);
        Assert.Equal(-3, held.transform.localPosition.y, 2);
        Gone(held);
        Jg_dici2Attack block = Scenes.Dici2(At(0, 3), Dici2.trigger);
        Assert.Equal(20, Hurt(1));
        Gone(block);

        // The spikes cycle: by 3.2 s child 0 is down at local y -2.5 with its collider off, and
        // 2.4 s later, at 5.6 s, it is back at 0 with the collider on.
        Organ_DiCi spikes = Scenes.DiCi(At(3));
        Transform ci = spikes.transform.GetChild(0);
        Host.RunSeconds(3.2f);
        Assert.Equal(-2.5f, ci.localPosition.y, 2);
        Assert.False(ci.GetComponent<BoxCollider>().enabled);
        Host.RunSeconds(2.4f);
        Assert.Equal(0, ci.localPosition.y, 2);
        Assert.True(ci.GetComponent<BoxCollider>().enabled);
        Gone(spikes);

        // A kzuoyou roller three units ahead must deal 15 within 1.8 s.
        DaiciGunlunControl roller = Scenes.Gunlun(At(3), DaiciGunlunControl.ActionGunlun.kzuoyou, 6, 1);
        Assert.Equal(15, Hurt(1.8f));
        Gone(roller);
        // The dimian roller on the deeper layer must end 6 units toward -x, matching the 6 passed
        // in. It must still be active at 1.5 s and be deactivated by 2.1 s.
        roller = Scenes.Gunlun(At(3, 0, 4), DaiciGunlunControl.ActionGunlun.dimian, 6, 1);
        float start = roller.transform.position.x;
        Host.RunSeconds(1.5f);
        Assert.True(roller.gameObject.activeSelf);
        Host.RunSeconds(0.6f);
        Assert.Equal(start - 6, roller.transform.position.x, 2);
        Assert.False(roller.gameObject.activeSelf);
        Gone(roller);
        // onPath is on the bear's layer and behind is four units deeper. behind's position must
        // not change while onPath deals 15.
        Jg_DaiciGunlun_path onPath = Scenes.GunlunPath(At(3), At(-3)), behind = Scenes.GunlunPath(At(3, 0, 4), At(-3, 0, 4));
        Vector3 stays = behind.transform.position;
        Assert.Equal(15, Hurt(1.2f));
        Assert.Equal(stays, behind.transform.position);
        Jg_Gl_Creat drop = Scenes.GunlunDrop(At(0), At(0, 4));
        Assert.Equal(15, Hurt(1.5f));
        Gone(onPath, behind, drop);

        Jg_Creat_Gunqiu balls = Scenes.GunqiuZone(At(0), At(0, 3));
        Assert.Equal(20, Hurt(1));
        Gone(balls);
        // The target stands between the bear's layer and rolling's spawn point eight units deeper.
        // The ball must hit the bear for 20 and call HitByRock(1) on the target.
        Target enemy = Enemy(At(0, 0.5f, 4));
        Jg_Gunqiu_z_Creat rolling = Scenes.GunqiuZ(At(0, 1, 8));
        Assert.Equal(20, Hurt(1.5f));
        Assert.Equal(1, enemy.rock);
        Gone(rolling);
        // Gone reaches only the roots of the components it is given, so whatever rolling spawned
        // into the pool is despawned here, before the cannon section.
        BulletPoolMananger.instance.sPool.DespawnAll();

        // The barrel sits three units behind the bear and must deal 10.
        GudingPaoTongControl pao = Scenes.Paotong(At(-3), 0);
        Assert.Equal(10, Hurt(1.5f));
        Assert.Equal(-1, bear.GetDirection());
        Gone(pao);
        // The turret, one unit up and four behind, must also deal 10 within a second.
        Jg_k_paotong turret = Scenes.Turret(At(-4, 1));
        Assert.Equal(10, Hurt(1));
    }

    // Holds the stick until the condition holds, then lets go.
    void Walk(float dir, System.Func<bool> until)
    {
        // The axis is released only after the condition holds, so callers that need the bear at
        // rest follow with Idle or Lands.
        Input.SetAxis("Horizontal", dir);
        Assert.True(Host.RunUntil(until, 300));
        Input.SetAxis("Horizontal", 0);
    }

    void Lands(Vector3 target)
    {
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 200));
        // Precision 0 rounds both sides to whole numbers. A landing at x 8.4 against a target of 8
        // passes, while 8.6 rounds to 9 and fails. Height isn't compared.
        Assert.Equal(target.x, bear.transform.position.x, 0);
        Assert.Equal(target.z, bear.transform.position.z, 0);
    }

    [Fact]
    public void PadsAndCannonsThrowTheBearOntoTheirTargets()
    {
        Enter();
        // target is fixed here, before the walk moves the bear. Each later target = At(...) is
        // evaluated inside its call, after the previous landing, so every pad aims from where the
        // bear stands at that moment.
        Vector3 target = At(8);
        Jg_TanChuang spring = Scenes.TanChuang(At(1.5f), target);
        Walk(1, () => State == U_STATE.DAPAO);
        Assert.True(spring.eff_chufa.isPlaying);
        Lands(target);
        // The launch must leave the bear's gravity back at FrameworkInit.gravity.
        Assert.Equal(FrameworkInit.gravity, bear.gravity);

        Organ_JumpBed barrel = Scenes.JumpBed(At(1.5f), target = At(7));
        // While inside the barrel the bear is deactivated and must sit exactly at startTransfrom.
        // It reappears when the state becomes DAPAO.
        Walk(1, () => !bear.gameObject.activeSelf);
        Assert.Equal(barrel.startTransfrom.position, bear.transform.position);
        Assert.True(Host.RunUntil(() => State == U_STATE.DAPAO, 100));
        Assert.True(bear.gameObject.activeSelf && barrel.eff_attack.isPlaying == false);
        Lands(target);

        JumpBedControl pad = Scenes.Tiaochuang(At(1.5f), target = At(6));
        Walk(1, () => State == U_STATE.JUMP);
        Assert.True(pad.animation.IsPlaying("attack"));
        Lands(target);
        // The pad plays "attack" on launch and must return to "idle" within 20 steps after the
        // landing.
        Assert.True(Host.RunUntil(() => pad.animation.IsPlaying("idle"), 20));

        Jg_Tiaotai_zhiwu flower = Scenes.Tiaotai(At(1.5f), target = At(6), Jg_Tiaotai_zhiwu.State_position.ground);
        Walk(1, () => State == U_STATE.JUMP);
        Assert.True(flower.GetComponentInChildren<Animation>().IsPlaying("dimiantiaotai"));
        Lands(target);

        // This target is four units deeper, so the throw also changes layer. After "idle01" the
        // bear's triggerDaPao flag must be cleared.
        Jiguan_Dapao cannon = Scenes.Dapao(At(1.5f), target = At(6, 0, 4));
        Walk(1, () => State == U_STATE.DAPAO);
        Assert.True(bear.dapao_animation.IsPlaying("attack01"));
        Lands(target);
        Assert.True(Host.RunUntil(() => bear.dapao_animation.IsPlaying("idle01"), 20));
        Assert.False(bear.triggerData.triggerDaPao);
    }

    [Fact]
    public void PlatformsCarryTheBear()
    {
        Enter();
        Jg_one_way belt = Scenes.Belt(At(2));
        Host.Run(2);
        // Both the bear's trigger flag and the static InputManager flag are set while it stands on
        // the belt.
        Assert.True(bear.triggerData.is_chuansongdai && InputManager.chuansongdai);
        // The belt's "run" speed must equal 2*6/9, about 1.333, to three decimals.
        Assert.Equal(2 * 6 / 9f, belt.animation_c["run"].speed, 3);
        Host.RunSeconds(1);
        Assert.InRange(bear.transform.position.x, 4.3f, 4.5f);
        // One second later the bear is past the belt, both flags are cleared and it is idle.
        Assert.False(bear.triggerData.is_chuansongdai || InputManager.chuansongdai);
        Assert.Equal(U_STATE.IDLE, State);
        Gone(belt);

        // The lift, built with false, stays at height 0 for the first second. Once the camera is
        // pointed at it, it opens within 0.6 s and reaches height 3 after 2.5 s more, with the
        // bear parented to it.
        Tiaobancontrol lift = Scenes.Lift(At(0), At(0, 3), false);
        Host.RunSeconds(1);
        Assert.Equal(0, lift.transform.position.y, 2);
        CameraControl.Instance.setCameraType(CameraLookType.Type_LookAtOrgan, lift.transform, lift.gameObject);
        Host.RunSeconds(0.6f);
        Assert.True(lift.lock_animation.IsPlaying("dakai") && lift.eff.isPlaying);
        Host.RunSeconds(2.5f);
        Assert.Equal(3, lift.transform.position.y, 1);
        Assert.Same(lift.transform, bear.transform.parent);
        Assert.Equal(3, bear.transform.position.y, 1);
        Walk(1, () => bear.transform.parent == null);
        Assert.True(Host.RunUntil(() => State == U_STATE.IDLE, 200));

        // The ground point is captured before the bear is moved up, because At would read the
        // raised position afterwards.
        Vector3 ground = At(0);
        Tiaoban2Control crumble = Scenes.Crumble(At(0, 2));
        // GetComponents returns every BoxCollider on the object, and the fact takes the first one
        // as the top.
        BoxCollider top = crumble.GetComponents<BoxCollider>()[0];
        bear.transform.position = At(0, 2);
        // Timeline from the bear being placed on top: still about 2 units up at 0.9 s; by 2.1 s on
        // the ground with the crumble scaled to zero, its top off and its effect and "psft"
        // playing; by 3.7 s back at scale one with the top on.
        Host.RunSeconds(0.9f);
        Assert.InRange(bear.transform.position.y, ground.y + 1.8f, ground.y + 2.1f);
        Host.RunSeconds(1.2f);
        Assert.Equal(ground.y, bear.transform.position.y, 2);
        Assert.Equal(Vector3.zero, crumble.transform.localScale);
        Assert.False(top.enabled);
        Assert.True(crumble.eff.isPlaying && crumble.ani.IsPlaying("psft"));
        Host.RunSeconds(1.6f);
        Assert.Equal(Vector3.one, crumble.transform.localScale);
        Assert.True(top.enabled);
        Gone(crumble);

        // A slow ferry open on its right: the bear jumps on it as it goes and lands back, and it goes on to its end once.
        Vector3 left = At(-3);
        Jg_futai_z slow = Scenes.Ferry(At(0), At(0), left);
        // These overrides are set right after spawning, before any Host step.
        slow.type_start = Jg_futai_z.Start_type.you;
        slow.type_mudi = Jg_futai_z.Mudi_type.zuo;
        slow.speed_time = 3;
        Host.Run(1);
        Assert.True(slow.anima_mudianti.IsPlaying("youdakai"));
        Host.RunSeconds(1);
        Jump();
        // The jump must first take the bear off the ferry within 30 steps and put it back on
        // within 60.
        Assert.True(Host.RunUntil(() => bear.transform.parent == null, 30));
        Assert.True(Host.RunUntil(() => bear.transform.parent == slow.transform, 60));
        Host.RunSeconds(2.7f);
        // 2.7 s later the ferry is at left's x with zuo disabled.
        Assert.Equal(left.x, slow.transform.position.x, 1);
        Assert.False(slow.zuo.enabled);
        Walk(-1, () => bear.transform.position.x < left.x - 2);
        Idle();
        Gone(slow);

        Vector3 far = At(0, 0, 4);
        // With default settings the ferry carries the bear four units deeper. zuo is off at 0.4 s
        // and on by 0.6 s, alongside you, while "zuobihe" plays. 1.1 s later the bear is at far's
        // z, still parented to the ferry, with you off and "youdakai" playing.
        Jg_futai_z ferry = Scenes.Ferry(At(0), At(0), far);
        Host.RunSeconds(0.4f);
        Assert.False(ferry.zuo.enabled);
        Host.RunSeconds(0.2f);
        Assert.True(ferry.zuo.enabled && ferry.you.enabled);
        Assert.True(ferry.anima_mudianti.IsPlaying("zuobihe"));
        Host.RunSeconds(1.1f);
        Assert.Equal(far.z, bear.transform.position.z, 1);
        Assert.Same(ferry.transform, bear.transform.parent);
        Assert.False(ferry.you.enabled);
        Assert.True(ferry.anima_mudianti.IsPlaying("youdakai"));

        // The lantern is placed at an absolute position. After 1.5 s it must be at height 0.5 with
        // a non-zero y rotation.
        Jg_Deng lantern = Scenes.Lantern(new Vector3(0, 0, -5));
        Host.RunSeconds(1.5f);
        Assert.Equal(0.5f, lantern.transform.position.y, 1);
        Assert.NotEqual(0, lantern.transform.eulerAngles.y);
    }

    void Jump()
    {
        // Down and Up are one step apart, so the press is held across a step.
        Tap.Down(hud.jump.gameObject);
        Host.Run(1);
        Tap.Up(hud.jump.gameObject);
    }

    // Holds the HUD's multi-button until the bear is in the given state.
    void Duogongneng(U_STATE until)
    {
        Tap.Down(hud.duogongnengButton.gameObject);
        // Holds the button for at most the RunUntil call's run, then releases it, whether or not
        // the state came early.
        Assert.True(Host.RunUntil(() => State == until, 50));
        Tap.Up(hud.duogongnengButton.gameObject);
    }

    /// <summary>
    /// Requires both IDLE and ground contact, so a state that reads IDLE in mid-air doesn't end the
    /// wait.
    /// </summary>
    void Idle() => Assert.True(Host.RunUntil(() => State == U_STATE.IDLE && bear.IsOnGround(), 300));

    [Fact]
    public void ZonesHandTheBearToTheStatesThatMoveIt()
    {
        Enter();
        Tizicontrol ladder = Scenes.Ladder(At(0.5f));
        Host.Run(2);
        Input.SetAxis("Vertical", -1);
        // Pressing down next to the ladder enters TIZI and snaps the bear's x to the ladder's.
        Assert.True(Host.RunUntil(() => State == U_STATE.TIZI, 10));
        Input.SetAxis("Vertical", 1);
        Assert.Equal(ladder.transform.position.x, bear.transform.position.x, 2);
        Host.RunSeconds(0.5f);
        // Half a second of climbing reaches height 2, rounded to a whole number. After the stick
        // is let go the bear stays on the ladder at that height.
        Assert.Equal(2, bear.transform.position.y, 0);
        Input.SetAxis("Vertical", 0);
        Host.RunSeconds(0.5f);
        Assert.Equal(U_STATE.TIZI, State);
        Assert.Equal(2, bear.transform.position.y, 0);
        Jump();
        // Jumping off the ladder restores normal gravity.
        Assert.Equal(FrameworkInit.gravity, bear.gravity);
        Idle();
        Walk(1, () => !bear.triggerData.triggerLadder);

        GangsiControl wire = Scenes.Wire(At(3, 3), 6);
        Host.Run(1);
        Jump();
        Assert.True(Host.RunUntil(() => State == U_STATE.GANGSI, 50));
        Host.RunSeconds(0.3f);
        // Hanging, the bear's height must equal the wire's height plus offsetvalue.
        Assert.Equal(wire.transform.position.y + wire.offsetvalue, bear.transform.position.y, 3);
        Walk(1, () => State == U_STATE.JUMP);
        // Walking on until the state becomes JUMP drops the bear more than 3 units past the wire's
        // x.
        Assert.True(bear.transform.position.x > wire.transform.position.x + 3);
        Idle();

        Scenes.Slide(At(2.5f), 4);
        Walk(1, () => State == U_STATE.HUATI);
        float x = bear.transform.position.x;
        Host.RunSeconds(0.3f);
        // More than 2 units in 0.3 s means the slide moves the bear faster than about 6.7 units
        // per second.
        Assert.True(bear.transform.position.x > x + 2);
        Idle();
        Assert.False(bear.triggerData.triggerSlide);
        // Standing on a slide facing right, the bear turns round: it slides out all the same, and the slide lets it go.
        Scenes.Slide(At(0), 4);
        Host.Run(2);
        Walk(-1, () => State == U_STATE.HUATI);
        Idle();
        Assert.False(bear.triggerData.triggerSlide);

        Jg_CengjiControl pad = Scenes.CengjiPad(At(1.5f));
        NeiceControl neice = Scenes.Neice(At(4), new Vector3(4, 2, 8));
        // Both layer zones are bound to the pad. The HUD reaches type 1 only after the bear has
        // walked over the pad, which sets pad.isGo, and into the NeiceControl box.
        Scenes.Huamian1(At(4), pad);
        Scenes.Huamian2(At(4, 0, 4), pad);
        Walk(1, () => hud.getDuogongnengType() == 1);
        Assert.True(pad.isGo);
        Assert.True(bear.triggerData.triggerNeiCe && neice.fires[0].isPlaying);
        Idle();
        // Each CENGJI move switches layer: first to z 4 with type 2, then back to z 0. Leaving the
        // box sets the type to 0 and stops its first fire.
        Duogongneng(U_STATE.CENGJI);
        Idle();
        Assert.Equal(4, bear.transform.position.z, 2);
        Assert.Equal(2, hud.getDuogongnengType());
        Duogongneng(U_STATE.CENGJI);
        Idle();
        Assert.Equal(0, bear.transform.position.z, 2);
        Walk(1, () => !bear.triggerData.triggerNeiCe);
        Assert.False(neice.fires[0].isPlaying);
        Assert.Equal(0, hud.getDuogongnengType());
        Idle();

        Jg_PaQiang_new wall = Scenes.ClimbWall(At(0));
        Host.Run(1);
        Jump();
        // From PQ a second jump must give JUMP facing -1, with moveDirection.x exactly -speed.
        Assert.True(Host.RunUntil(() => State == U_STATE.PQ, 50));
        Jump();
        Assert.Equal(U_STATE.JUMP, State);
        Assert.Equal(-1, bear.GetDirection());
        Assert.Equal(-bear.speed, bear.moveDirection.x);
        Idle();
        Gone(wall);

        Scenes.DrillSpot(At(0));
        Input.SetAxis("Vertical", -1);
        Assert.True(Host.RunUntil(() => State == U_STATE.XIADUN, 10));
        Input.SetAxis("Vertical", 0);
        // A single step of right input while in XIADUN is enough to turn the bear to face 1.
        Input.SetAxis("Horizontal", 1);
        Host.Run(1);
        Input.SetAxis("Horizontal", 0);
        Assert.Equal(1, bear.GetDirection());
        Idle();

        Vector3 end = At(6, 2);
        // Walking in starts DO_PATH, and one second later the bear is at end's x to one decimal.
        Scenes.PathRide(At(2), 1, At(3, 2), end);
        Walk(1, () => State == U_STATE.DO_PATH);
        Host.RunSeconds(1);
        Assert.Equal(end.x, bear.transform.position.x, 1);
        Idle();
        // Both points are read in one statement, so the path ends 4 units in x from where it
        // starts. The final check expects the bear at ride's x plus 4.
        BearPathDoTween ride = Scenes.PathRideDoTween(At(0, 2), At(4, 3));
        Host.Run(1);
        Jump();
        Assert.True(Host.RunUntil(() => State == U_STATE.DO_PATH, 50));
        Host.RunSeconds(0.5f);
        // During the ride the bear stays within 0.2 of the path object.
        Assert.InRange(Vector3.Distance(ride.getDPath().transform.position, bear.transform.position), 0, 0.2f);
        Assert.True(Host.RunUntil(() => !ride.getPathPlay(), 50));
        Idle();
        Assert.Equal(ride.transform.position.x + 4, bear.transform.position.x, 0);

        // Child 1 of the weapon panel must be chosen for the ring to catch the bear. The rings
        // fact without this choice gets JUMP_ATTACK instead. Child 0 is chosen again afterwards.
        Tap.Click(hud.setWuqiPanel.GetChild(1).gameObject);
        Organ_DiaoHuan ring = Scenes.SwingRing(At(0, 6));
        Host.Run(1);
        Jump();
        Host.Run(3);
        Tap.Down(hud.att.gameObject);
        Assert.True(Host.RunUntil(() => State == U_STATE.DIAOHUAN, 10));
        Tap.Up(hud.att.gameObject);
        x = bear.transform.position.x;
        Host.RunSeconds(1);
        // The bear hangs 1.5 below traR and moves more than one unit right in a second. A jump
        // keeps its facing times speed as horizontal movement.
        Assert.InRange(Vector3.Distance(ring.traR.position + Vector3.down * 1.5f, bear.transform.position), 0, 0.2f);
        Assert.True(bear.transform.position.x > x + 1);
        Jump();
        Assert.Equal(U_STATE.JUMP, State);
        Assert.Equal(bear.GetDirection() * bear.speed, bear.moveDirection.x);
        Idle();
        Gone(ring);
        Tap.Click(hud.setWuqiPanel.GetChild(0).gameObject);

        Vector3 exit = At(10);
        Jg_ChuanSongMen door = Scenes.Teleporter(At(2), exit);
        Walk(1, () => bear.triggerData.insideChuanSongMen);
        // Inside the door the HUD offers type 3. Using it fixes the camera and shows heiping.
        Assert.Equal(3, hud.getDuogongnengType());
        Idle();
        Duogongneng(U_STATE.CHUANSONGMEN);
        Assert.Equal(CameraLookType.Type_Fixed, CameraControl.Instance.cameraType);
        Assert.True(hud.heiping.activeSelf);
        Host.RunSeconds(1.1f);
        // 1.1 s later the door has left two "effect(Clone)" particle systems, handed the camera
        // back and cleared the flag and the type. The effects are gone a second after the bear is
        // idle.
        Assert.Equal(2, Object.FindObjectsOfType<ParticleSystem>().Count(p => p.name == "effect(Clone)"));
        Assert.Same(bear.transform, CameraControl.Instance.target);
        Assert.False(bear.triggerData.insideChuanSongMen);
        Assert.Equal(0, hud.getDuogongnengType());
        Idle();
        // exit was captured before the walk, so this is an absolute point: the bear must end 2
        // units in front of it in z, facing 1.
        Assert.Equal(exit + new Vector3(0, 0, -2), bear.transform.position);
        Assert.Equal(1, bear.GetDirection());
        Host.RunSeconds(1);
        Assert.DoesNotContain(Object.FindObjectsOfType<ParticleSystem>(), p => p.name == "effect(Clone)");

        ShengliControl gate = Scenes.Gate(At(3));
        // Standing near the gate isn't enough; the bear stays IDLE until it walks in.
        Host.RunSeconds(0.5f);
        Assert.Equal(U_STATE.IDLE, State);
        Walk(1, () => State == U_STATE.SL);
        // In SL the bear's x is set exactly to the gate's and stays there.
        Assert.Equal(gate.transform.position.x, bear.transform.position.x);
        Assert.True(gate.animationMen.IsPlaying("chuchang02"));
        Host.RunSeconds(1);
        Assert.Equal(gate.transform.position.x, bear.transform.position.x);
    }

    // Chapter 2's crumbling platform takes its burst from child 2; the bear on it sees it break, and stepping on a box breaks the box.
    [Fact]
    public void InChapterTwoTheCrumblingPlatformBreaksUnderTheBearAndAStepOnABoxBreaksIt()
    {
        Enter(13);
        Tiaoban2Control crumble = Scenes.Crumble(At(0));
        Host.RunSeconds(2.1f);
        // Enter(13) loads the chapter in which eff must be child 2's particle system.
        Assert.Same(crumble.transform.GetChild(2).GetComponent<ParticleSystem>(), crumble.eff);
        Assert.Equal(Vector3.zero, crumble.transform.localScale);
        Assert.True(crumble.eff.isPlaying);
        Gone(crumble);

        Scenes.BoxSpawner(At(3));
        Host.Run(1);
        TuiXiangziControl box = Object.FindObjectOfType<TuiXiangziControl>();
        bear.transform.position = box.transform.position + Vector3.up;
        Host.RunSeconds(1);
        // A destroyed UnityEngine.Object converts to false, so this checks that the box was
        // destroyed.
        Assert.False(box);
    }

    void Attack()
    {
        Tap.Down(hud.att.gameObject);
        Host.Run(1);
        Tap.Up(hud.att.gameObject);
    }

    [Fact]
    public void TheBearPushesCarriesAndThrowsBoxesAndRollsBalls()
    {
        Enter();
        Jg_xiangzi_creat spawner = Scenes.BoxSpawner(At(2.5f));
        Host.Run(1);
        TuiXiangziControl box = Object.FindObjectOfType<TuiXiangziControl>();
        Walk(1, () => State == U_STATE.TXZ);
        // Pushing sets triggerxiangzi_out and records the box as the bear's xiangzi. Half a second
        // of pushing moves the box about 2 units.
        Assert.True(bear.triggerData.triggerxiangzi_out);
        Assert.Same(box, bear.xiangzi);
        float x = box.transform.position.x;
        Input.SetAxis("Horizontal", 1);
        Host.RunSeconds(0.5f);
        Assert.Equal(x + 2, box.transform.position.x, 0);
        Assert.Equal(U_STATE.TXZ, State);
        // Attack while pushing, held for a step, must turn TXZ into JXZ, with the box exactly 1.5
        // above the bear.
        Tap.Down(hud.att.gameObject);
        Host.Run(1);
        Input.SetAxis("Horizontal", 0);
        Tap.Up(hud.att.gameObject);
        Host.Run(1);
        Assert.Equal(U_STATE.JXZ, State);
        Assert.Equal(bear.transform.position + Vector3.up * 1.5f, box.transform.position);
        Target enemy = Enemy(At(1.5f, 1));
        // The throw returns the bear to IDLE. Within 0.8 s the box must deal at least 10 to the
        // target and be destroyed.
        Attack();
        Assert.Equal(U_STATE.IDLE, State);
        Host.RunSeconds(0.8f);
        Assert.True(enemy.hurt >= 10);
        Assert.False(box);
        TuiXiangziControl next = Object.FindObjectOfType<TuiXiangziControl>();
        // The spawner replaces a destroyed box at its own position.
        Assert.Equal(spawner.transform.position, next.transform.position);
        // The bear turns toward the new box and swings; within 0.3 s that box is destroyed too.
        Input.SetAxis("Horizontal", -1);
        Host.Run(2);
        Input.SetAxis("Horizontal", 0);
        Host.Run(5);
        Attack();
        Host.RunSeconds(0.3f);
        Assert.False(next);
        Gone(spawner, enemy);

        PlayerBall ball = Scenes.Ball(At(-3));
        // Walking until "tuixiangzi01" plays means the bear is pushing the ball.
        Walk(-1, () => bear.GetCurrentSkin().animation.IsPlaying("tuixiangzi01"));
        Input.SetAxis("Horizontal", -1);
        x = ball.transform.position.x;
        Host.RunSeconds(1);
        Assert.True(ball.transform.position.x < x - 1);
        // While pushed, the ball must move more than a unit in a second with x velocity between -2
        // and 0, and its trigger must stay one unit above its centre.
        Assert.InRange(ball.rig.velocity.x, -2, 0);
        Assert.Equal(ball.transform.position.y + 1, ball.trigger.transform.position.y, 3);
        Input.SetAxis("Horizontal", 0);
        Host.Run(2);
        Gone(ball);

        Jg_Gunqiu_xin stone = Scenes.StoneBall(At(-2.5f, 0, 0.5f));
        Host.Run(1);
        // Spawned half a unit deep, the stone must be at z 0 after one step.
        Assert.Equal(0, stone.transform.position.z);
        Walk(-1, () => State == U_STATE.TXZ);
        x = stone.transform.position.x;
        Input.SetAxis("Horizontal", -1);
        Host.RunSeconds(0.5f);
        Assert.Equal(x - 2, stone.transform.position.x, 0);
        Input.SetAxis("Horizontal", 0);
        Host.Run(1);
        Assert.Equal(U_STATE.IDLE, State);
    }

    // Turns the bear to face dir and swings the bat once.
    void Strike(int dir)
    {
        // Turns only when needed: two steps of input flip the facing, and the axis is then
        // released before the swing.
        if (bear.GetDirection() != dir)
        {
            Input.SetAxis("Horizontal", dir);
            Host.Run(2);
            Input.SetAxis("Horizontal", 0);
        }
        Idle();
        Attack();
        // Checked right after Attack's single step, so the swing must start on that step.
        Assert.Equal(U_STATE.ATTACK, State);
        Idle();
    }

    [Fact]
    public void SwitchesOpenTheOrgansTheCameraShowsAndTheBatBreaksThings()
    {
        Enter();
        Organ_ShiMen door = Scenes.StoneDoor<Organ_ShiMen>(At(-10));
        Jg_ShiMen_xin swing = Scenes.SwingDoor(At(-12));
        Organ_LaGanJiGuan lever = Scenes.Lever(At(-1), 90, door, swing);
        Strike(-1);
        Host.Run(2);
        // Striking the lever sends the camera to the organ. The door plays "dakaiguocheng" by 1.2
        // s and loses its collider a second later, when the camera is back on the bear.
        Assert.Equal(CameraLookType.Type_LookAtOrgan, CameraControl.Instance.cameraType);
        Host.RunSeconds(1.2f);
        Assert.True(door.animation.IsPlaying("dakaiguocheng"));
        Host.RunSeconds(1);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        Assert.Same(bear.transform, CameraControl.Instance.target);
        Host.RunSeconds(3.6f);
        // 3.6 s more leaves the swing door's men at local x 0.43, turned to 270 degrees.
        Assert.Equal(0.43f, swing.men.localPosition.x, 3);
        Assert.Equal(270, swing.men.localEulerAngles.y, 1);
        Gone(door, swing, lever);

        Jg_ShiMen2 door2 = Scenes.StoneDoor<Jg_ShiMen2>(At(-10));
        Organ_DiCi spikes = Scenes.DiCi(At(-14), false);
        Jg_lgkg gear = Scenes.GearSwitch(At(-1), door2, spikes);
        Strike(-1);
        Host.RunSeconds(1.2f);
        // The first strike turns the gear to 180, opens door2 and enables the spikes, which were
        // spawned with false. A strike from the other side turns it back to 0 and disables them.
        Assert.Equal(180, gear.gear.transform.localEulerAngles.z, 1);
        Assert.True(Host.RunUntil(() => door2.animation.IsPlaying("kai"), 200));
        Assert.True(spikes.transform.GetChild(0).GetComponent<BoxCollider>().enabled);
        Walk(-1, () => bear.transform.position.x < gear.transform.position.x - 1.5f);
        Strike(1);
        Host.RunSeconds(3.5f);
        Assert.Equal(0, gear.gear.transform.localEulerAngles.z, 1);
        Assert.False(spikes.transform.GetChild(0).GetComponent<BoxCollider>().enabled);
        Gone(door2, spikes, gear);
        // Set open, the gear turns once: the camera shows the door and nothing else is worked.
        door2 = Scenes.StoneDoor<Jg_ShiMen2>(At(-10));
        spikes = Scenes.DiCi(At(-14), false);
        gear = Scenes.GearSwitch(At(-1), door2, spikes);
        Host.Run(1);
        gear.setState(Jg_lgkg.ActionType.kaiqi);
        // Unlike the struck gear, the spikes stay enabled 4 s after the door opens.
        Assert.True(Host.RunUntil(() => door2.animation.IsPlaying("kai"), 300));
        Host.RunSeconds(4);
        Assert.True(spikes.transform.GetChild(0).GetComponent<BoxCollider>().enabled);
        Gone(door2, spikes, gear);

        Jg_Bridge bridge = Scenes.GearBridge(At(1), new Vector3(0, -0.5f, 2));
        Strike(1);
        Host.RunSeconds(1.5f);
        // The first strike moves the bridge to z 3.5–4.1 with its collider off. The second moves
        // it to 5.7–5.8 with the collider on.
        Assert.InRange(bridge.targetBridge.position.z, 3.5f, 4.1f);
        Assert.False(bridge.targetBridge.GetComponentInChildren<BoxCollider>().enabled);
        Strike(1);
        Host.RunSeconds(1.5f);
        Assert.InRange(bridge.targetBridge.position.z, 5.7f, 5.8f);
        Assert.True(bridge.targetBridge.GetComponentInChildren<BoxCollider>().enabled);
        Gone(bridge, bridge.targetBridge);

        Jg_Expansion_Bridge expand = Scenes.ExpansionBridge(At(1), 2);
        Strike(1);
        // The first strike lowers zhuzi to -0.5. The second, after a second, takes it to -2, moves
        // muban[2] to z -15.41, shows lu and turns off the bridge's own collider.
        Assert.Equal(-0.5f, expand.zhuzi.localPosition.y, 2);
        Strike(1);
        Host.RunSeconds(1);
        Assert.Equal(-2, expand.zhuzi.localPosition.y, 2);
        Assert.Equal(-15.41f, expand.muban[2].localPosition.z, 2);
        Assert.True(expand.lu.activeSelf);
        Assert.False(expand.GetComponent<BoxCollider>().enabled);
        Gone(expand);

        Jg_qiang_blast wall = Scenes.BlastWall(At(1));
        Attack();
        Host.Run(2);
        // An attack plays the wall's effect and hides eff_qiang; the wall itself is destroyed once
        // the bear is idle again.
        Assert.True(wall.eff.isPlaying && !wall.eff_qiang.activeSelf);
        Idle();
        Host.Run(1);
        Assert.False(wall);

        Jg_nydg buoy = Scenes.Buoy(At(1));
        Attack();
        Host.RunSeconds(1.2f);
        // The struck buoy sinks to local y -5, swaps wanhao for ps and turns off its first
        // collider.
        Assert.Equal(-5, buoy.piaofuwu.transform.localPosition.y, 2);
        Assert.True(buoy.ps.activeSelf && !buoy.wanhao.activeSelf);
        Assert.False(buoy.GetComponents<BoxCollider>()[0].enabled);
        Gone(buoy);

        NeiceControl neice = Scenes.Neice(At(0), new Vector3(4, 2, 10));
        // Unlike the zones bound to a pad, these plain layer zones offer type 1 as soon as the
        // bear is inside the box, with no pad to walk over.
        Scenes.LayerZone<Huamian1control>(At(0));
        Scenes.LayerZone<Huamian2Control>(At(0, 0, 4));
        Host.Run(2);
        Assert.Equal(1, hud.getDuogongnengType());
        Duogongneng(U_STATE.CENGJI);
        Idle();
        Assert.Equal(4, bear.transform.position.z, 2);
        Assert.Equal(2, hud.getDuogongnengType());
        Duogongneng(U_STATE.CENGJI);
        Idle();
        Assert.Equal(0, bear.transform.position.z, 2);
    }

    [Fact]
    public void GemsOpenTheSocketsOrganAndTheItemsGuideTheBear()
    {
        Enter();
        Organ_ShiMen door = Scenes.StoneDoor<Organ_ShiMen>(At(-10));
        Organ_BaoshiControl socket = Scenes.GemSocket(At(3), door);
        // Children 1 to 3 of the socket object are the sockets; child 0 is the renderer whose
        // material is checked later.
        Transform[] sockets = Enumerable.Range(1, 3).Select(i => socket.transform.GetChild(i)).ToArray();
        hud.setBaoshi(1);
        Walk(1, () => hud.getDuogongnengType() == 4);
        Idle();
        // With gem 1 held, only socket 1 shows its child 1.
        Assert.Equal(new[] { false, true, false }, sockets.Select(t => t.GetChild(1).gameObject.activeSelf));
        // Clicking socket 0 doesn't fill it.
        Tap.Click(sockets[0].gameObject);
        Assert.False(sockets[0].GetChild(0).gameObject.activeSelf);
        Tap.Click(sockets[1].gameObject);
        // Clicking socket 1 fills it and turns off its collider and child 1. It briefly has a
        // third child, which is gone 1.6 s later.
        Assert.True(sockets[1].GetChild(0).gameObject.activeSelf);
        Assert.False(sockets[1].GetComponent<BoxCollider>().enabled || sockets[1].GetChild(1).gameObject.activeSelf);
        Assert.Equal(3, sockets[1].childCount);
        Host.RunSeconds(1.6f);
        Assert.Equal(2, sockets[1].childCount);
        hud.setBaoshi(0);
        hud.setBaoshi(2);
        Tap.Click(sockets[0].gameObject);
        Tap.Click(sockets[2].gameObject);
        // Once sockets 0 and 2 are clicked with gem 2 set, the socket's renderer must use
        // "bright". The HUD type returns to 0 and the camera shows the door, whose collider is off
        // 2.2 s later.
        Assert.Equal("bright", socket.transform.GetChild(0).GetComponent<Renderer>().material.name);
        Assert.Equal(0, hud.getDuogongnengType());
        Assert.Equal(CameraLookType.Type_LookAtOrgan, CameraControl.Instance.cameraType);
        Host.RunSeconds(2.2f);
        Assert.False(door.GetComponent<BoxCollider>().enabled);
        Assert.Same(bear.transform, CameraControl.Instance.target);

        Tap.Click(hud.item1);
        Host.RunSeconds(1.1f);
        Assert.True(hud.jiantou[3].gameObject.activeSelf && hud.jiantou[1].gameObject.activeSelf && hud.jiantou[2].gameObject.activeSelf);
        // DeltaAngle maps the angle into -180..180 before the range check, so a rotation of 350
        // counts as -10 and passes. Arrow 1 points near 0 and arrow 2 near 180. All arrows are off
        // after ten seconds.
        Assert.InRange(Mathf.DeltaAngle(0, hud.jiantou[1].localEulerAngles.z), -20, 20);
        Assert.InRange(Mathf.DeltaAngle(180, hud.jiantou[2].localEulerAngles.z), -20, 20);
        Host.RunSeconds(10);
        Assert.DoesNotContain(hud.jiantou, j => j.gameObject.activeSelf);

        // The map organ is found in the loaded level rather than spawned by the fact.
        Organ_CameraBrowseMap map = Object.FindObjectOfType<Organ_CameraBrowseMap>();
        Tap.Click(hud.item0);
        Host.RunSeconds(1);
        // After item0, the camera sits on the path object for a while and then ends exactly at the
        // bear's position plus its offset.
        Assert.Equal(map.getDPath().transform.position, CameraControl.Instance.transform.position);
        Assert.True(Host.RunUntil(() => !map.getPathPlay(), 300));
        Assert.Equal(bear.transform.position + CameraControl.Instance.offset, CameraControl.Instance.transform.position);
    }

    [Fact]
    public void LeversAnswerOnlyTheBatFromTheirOpenSide()
    {
        Enter();
        Organ_ShiMen door = Scenes.StoneDoor<Organ_ShiMen>(At(-10));
        // back is turned to 270 and sits where the bear swings left; walked, at 90, is only walked
        // past. Neither may open the door or move the camera.
        Organ_LaGanJiGuan back = Scenes.Lever(At(-1), 270, door), walked = Scenes.Lever(At(3), 90, door);
        Strike(-1);
        Walk(1, () => bear.transform.position.x > walked.transform.position.x + 1);
        Host.RunSeconds(1.5f);
        Assert.False(back.animation.IsPlaying("kaiqihou") || walked.animation.IsPlaying("kaiqihou"));
        Assert.Equal(CameraLookType.Type_Normal, CameraControl.Instance.cameraType);
        Assert.True(door.GetComponent<BoxCollider>().enabled);

        // A lever that stays pulled: the bear walks against it before the bat strikes it.
        Organ_LaGanJiGuan once = Scenes.Lever(At(-1.5f), 90, door);
        // With isReset false the lever must stay in "kaiqihou" and keep its collider off.
        once.isReset = false;
        Walk(-1, () => bear.transform.position.x < once.transform.position.x + 0.6f);
        Strike(-1);
        Assert.True(Host.RunUntil(() => once.animation.IsPlaying("kaiqihou"), 200));
        Assert.False(once.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void RingsWantTheClawAndTheLayerButtonWantsThePad()
    {
        Enter();
        Organ_DiaoHuan ring = Scenes.SwingRing(At(0, 6));
        Host.Run(1);
        Jump();
        Host.Run(3);
        Tap.Down(hud.att.gameObject);
        Host.Run(2);
        Tap.Up(hud.att.gameObject);
        // Without the weapon change made in the zones fact, the attack near the ring gives
        // JUMP_ATTACK, not DIAOHUAN.
        Assert.Equal(U_STATE.JUMP_ATTACK, State);
        Idle();
        Gone(ring);

        Jg_CengjiControl pad = Scenes.CengjiPad(At(-5));
        Scenes.Huamian1(At(1.5f), pad);
        // The zone is bound to a pad the bear never crosses, so pad.isGo stays false, the type is
        // -1 and the multi-button is hidden.
        Walk(1, () => bear.Huamian() == 1);
        Idle();
        Assert.False(pad.isGo);
        Assert.Equal(-1, hud.getDuogongnengType());
        Assert.False(hud.duogongnengButton.gameObject.activeInHierarchy);
    }
}
