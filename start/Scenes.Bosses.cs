// The host's part: the bosses a level scene holds, each built as its prefab holds it, and the boss figures of the lobby map.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    // A prefab the boss instantiates from an inspector field.
    static GameObject Fx(string name, params Type[] types)
    {
        GameObject go = Inactive(name, null, types);
        // Each effect is also registered under "Boss/" plus its name, so the same object can be
        // reached by that path as well as through the field it is assigned to.
        Resources.Register("Boss/" + name, go);
        return go;
    }

    static AnimationClip Clip(string name, float length, bool loop = false)
    {
        // Looping clips get WrapMode.Loop and all others get Once; length is in seconds.
        return new AnimationClip { name = name, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Once };
    }

    static Canvas BossCanvas(Transform root)
    {
        // The canvas is a child named "Canvas" with a RectTransform, and it is returned so the
        // caller can give it to the boss.
        return Sub("Canvas", root, typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
    }

    /// <summary>The boss a boss level's scene holds: the snowman in level 23, the bear starting on its ice floor; the UFO in level 35.</summary>
    static void LevelBoss(string scene)
    {
        // Only these two scene names place a boss; any other scene gets none.
        if (scene == "Level0_23")
        {
            Boss02(new Vector3(6, 44.3f, 0));
            // The bear stands at y 44.4, just above the floor top at 44.3, and 6 units left of the
            // snowman at x 6.
            StageManager.Instance.battleBear.transform.position = new Vector3(0, 44.4f, 0);
        }
        else if (scene == "Level0_35") Boss03(new Vector3(3, 6, 0), new Vector3(1.2f, 1.6f, 0));
    }

    /// <summary>Boss 1: the Animator boss that sleeps in its pose until first hit.</summary>
    public static Boss01 Boss01(Vector3 pos)
    {
        // Boss01 is added while the root is inactive, so its Awake and OnEnable wait for
        // SetActive(true) at the end, after the fields below are set.
        GameObject root = Inactive("Boss01", null, typeof(Animator));
        root.transform.position = pos;
        RuntimeAnimatorController c = new RuntimeAnimatorController();
        c.AddState("Pose", Clip("pose", 1, true));
        c.AddState("Zuhe", Clip("zuhe01", 3.5f));
        c.AddState("Idle", Clip("idle", 1, true));
        c.AddState("Attack01", Clip("hengsao", 2.5f));
        c.AddState("Attack02", Clip("hengsao2", 4.5f));
        c.AddState("Attack03", Clip("zuoshougongji", 2.5f));
        c.AddState("LowerAttack01", Clip("ditougongji", 1.5f));
        c.AddState("Death", Clip("die01", 2.5f));
        c.AddTransition(null, "Death", "ToDeath");
        // Waking goes from Pose to Zuhe on ToIdle, and the 3.5 s zuhe01 clip then leads to Idle
        // with no trigger. The same ToIdle trigger also takes Death back to Idle.
        c.AddTransition("Pose", "Zuhe", "ToIdle");
        c.AddTransition("Death", "Idle", "ToIdle");
        // Each attack state is entered from Idle by "To" plus its name, for example ToAttack02 for
        // the 4.5 s hengsao2 clip, and returns to Idle with no trigger.
        foreach (string s in new[] { "Attack01", "Attack02", "Attack03", "LowerAttack01" })
        {
            c.AddTransition("Idle", s, "To" + s);
            c.AddTransition(s, "Idle", null);
        }
        c.AddTransition("Zuhe", "Idle", null);
        root.GetComponent<Animator>().runtimeAnimatorController = c;
        Boss01 b = root.AddComponent<Boss01>();
        Transform r = root.transform;
        b.hurtPos = Sub("hurtPos", r).transform;
        b.collectEnergyPos = Sub("collectEnergyPos", r).transform;
        b.collectEnergyPos.localPosition = new Vector3(0, 4, 0);
        // The body box is 7 by 3 by 4 and offset 1.5 up, so it covers y 0 to 3 relative to the
        // root; its Boss01Trigger refers back to this boss.
        Trig("body", r, new Vector3(0, 1.5f, 0), new Vector3(7, 3, 4), typeof(Boss01Trigger)).GetComponent<Boss01Trigger>().boss = b;
        b.rightArmyCollider = Sub("RightArmy", r);
        // The arm's BossAttack box sits under RightArmy, 3 units to the left, and RightArmy starts
        // inactive along with it.
        Trig("arm", b.rightArmyCollider.transform, new Vector3(-3, 0.7f, 0), new Vector3(4, 1, 4), typeof(BossAttack));
        b.rightArmyCollider.SetActive(false);
        b.aim = Sub("aim", r);
        b.hengsao = Sub("hengsao", r);
        b.hengsao.SetActive(false);
        // The shell prefab is a trigger sphere of radius 0.5, and its PaoDanShootCtro gets effect
        // and landEffect from two more registered prefabs.
        GameObject shell = Fx("paodanShoot", typeof(SphereCollider), typeof(PaoDanShootCtro));
        shell.GetComponent<SphereCollider>().isTrigger = true;
        shell.GetComponent<SphereCollider>().radius = 0.5f;
        PaoDanShootCtro p = shell.GetComponent<PaoDanShootCtro>();
        p.effect = Fx("paodanBoom");
        p.landEffect = Fx("paodanLand");
        b.paodanShoot = shell;
        // The spike prefab is a 1 by 2 by 4 trigger box carrying BossSpike.
        GameObject spike = Fx("paodanSpike", typeof(BoxCollider), typeof(BossSpike));
        spike.GetComponent<BoxCollider>().isTrigger = true;
        spike.GetComponent<BoxCollider>().size = new Vector3(1, 2, 4);
        b.paodanSpike = spike;
        b.paodanCollect = Fx("paodanCollect");
        b.sight = Fx("sight");
        // Each remaining effect and gem field gets its own registered prefab, so none of these
        // fields is left unset.
        b.zuhe = Fx("zuhe"); b.xuli = Fx("xuli"); b.zadi = Fx("zadi"); b.xuanyun = Fx("xuanyun"); b.shouji = Fx("shouji");
        b.posui = Fx("posui"); b.dici = Fx("dici"); b.dead = Fx("dead");
        b.gem01Prefab = Fx("gem01"); b.gem02Prefab = Fx("gem02"); b.gem03Prefab = Fx("gem03");
        b.canvas = BossCanvas(r);
        // This effect is registered under a Prefabs/Effect path instead of being assigned to a
        // field.
        Resources.Register("Prefabs/Effect/TX_BOSS_01_paodan@paodan", Inactive("TX_BOSS_01_paodan@paodan"));
        root.SetActive(true);
        return b;
    }

    /// <summary>Boss 2, the snowman, on its ice floor (top at y 44.3) under a row of icicles; asleep and unseen until woken.</summary>
    public static Boss02 Boss02(Vector3 pos)
    {
        // The floor is a 100 by 1 by 20 box tagged Map with its centre at y 43.8, so its top is at
        // 44.3, the height LevelBoss uses for the snowman.
        GameObject floor = new GameObject("iceFloor", typeof(BoxCollider));
        floor.tag = "Map";
        floor.GetComponent<BoxCollider>().size = new Vector3(100, 1, 20);
        floor.transform.position = new Vector3(pos.x, 43.8f, 0);
        SpikeRoot sr = new GameObject("SpikeRoot").AddComponent<SpikeRoot>();
        // Twenty icicles hang at y 50, 2 units apart, starting 20 to the left of the boss: for a
        // boss at x 6 they run from x -14 to x 24.
        for (int i = 0; i < 20; i++)
        {
            GameObject sp = Sub("spike" + i, sr.transform, typeof(Animation));
            sp.transform.position = new Vector3(pos.x - 20 + 2 * i, 50, 0);
            // Each icicle's Animation holds a 1 s "run" clip, and its Boss02Spike gets a sign
            // prefab and an effect object parented to the icicle.
            sp.GetComponent<Animation>().AddClip(Clip("run", 1), "run");
            Trig("box", sp.transform, Vector3.zero, new Vector3(0.8f, 2, 4));
            Boss02Spike s = sp.AddComponent<Boss02Spike>();
            s.sign = Fx("sign");
            s.icicleEff = Eff("icicleEff", sp.transform);
        }
        // As with Boss01, the root stays inactive until every reference is set and is activated at
        // the end.
        GameObject root = Inactive("Boss02", null);
        root.transform.position = pos;
        Transform r = root.transform;
        Animation a = Anim(root, "chuchang/5", "idle01", "idle02", "attack01/2.2", "attack02/1.28", "attack03/4.1", "attack04/5", "run/0.3", "die/3.33");
        Boss02 b = root.AddComponent<Boss02>();
        Sub("mesh", r, typeof(SkinnedMeshRenderer));
        b.spikeRoot = sr;
        b.sight = Fx("sight2");
        // The attack box is 4 by 2 by 4 and offset 2 to the left, and its Boss02Attack refers back
        // to the boss.
        b.attBox = Trig("attBox", r, new Vector3(-2, 1, 0), new Vector3(4, 2, 4), typeof(Boss02Attack));
        b.attBox.GetComponent<Boss02Attack>().boss = b;
        // Each txAttack array holds a single child object.
        b.txAttack1 = new[] { Sub("tx1", r) }; b.txAttack2 = new[] { Sub("tx2", r) }; b.txAttack3 = new[] { Sub("tx3", r) }; b.txAttack4 = new[] { Sub("tx4", r) };
        b.effect1 = Sub("effect1", r, typeof(TrailRenderer));
        b.effect2 = Sub("effect2", r);
        // The head prefab is a 1.5 by 1.5 by 4 trigger with Boss02Head, three effect objects under
        // it, and its own canvas.
        GameObject head = Fx("head", typeof(BoxCollider));
        head.GetComponent<BoxCollider>().isTrigger = true;
        head.GetComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 4);
        Boss02Head h = head.AddComponent<Boss02Head>();
        h.effectObject = Eff("eff", head.transform);
        h.landEffectObject = Eff("land", head.transform);
        h.iceBoomEff = Eff("iceBoom", head.transform);
        BossCanvas(head.transform);
        b.headPrefab = head;
        root.SetActive(true);
        return b;
    }

    /// <summary>Boss 3, the UFO mask (tag EnemyBoss): hides 7 up until woken; its aliens throw bombs, and a struck alien's bomb flies up to it.</summary>
    public static Boss03 Boss03(Vector3 pos, Vector3 alienPos)
    {
        // The two bomb prefabs are named after their BulletType values and added to the prefab
        // list of the bullet_pool pool.
        GameObject up = Asset(BulletType.Bullet_LazerBomb_Pre.ToString(), typeof(SphereCollider), typeof(Bullet_LazerBomb));
        up.GetComponent<Bullet_LazerBomb>().eff = Eff("eff", up.transform);
        GameObject at = Asset(BulletType.Bullet_LazerBombAttPlayer_Pre.ToString(), typeof(SphereCollider), typeof(Bullet_LazerBombAttPlayer));
        PathologicalGames_FH.PoolManager.Pools["bullet_pool"].prefabs.AddRange(new[] { up.transform, at.transform });
        GameObject root = Inactive("Boss03", null, typeof(BoxCollider));
        root.tag = "EnemyBoss";
        root.GetComponent<BoxCollider>().isTrigger = true;
        // The root's trigger box is 4 by 2 by 4.
        root.GetComponent<BoxCollider>().size = new Vector3(4, 2, 4);
        root.transform.position = pos;
        Transform r = root.transform;
        Anim(root, "idle", "hit/1", "attack01/5", "attack02/1.2", "attack03_01/1", "attack03_02", "attack03_03/1", "attack04/2.2", "run", "die/3");
        Boss03 b = root.AddComponent<Boss03>();
        b.canvas = BossCanvas(r);
        b.laserRoot = Sub("LaserRoot", r).AddComponent<LaserRoot>();
        // LaserRoot gets three inactive children, laser0 to laser2.
        for (int i = 0; i < 3; i++) Sub("laser" + i, b.laserRoot.transform).SetActive(false);
        b.effAttack2 = Fx("effAttack2");
        b.effAttack3 = Sub("effAttack3", r);
        b.effHit = Sub("effHit", r);
        b.effDie = Sub("effDie", r);
        // The beam box is 60 tall and offset 30 down, so it reaches from the boss to 60 below it;
        // its collider starts disabled.
        GameObject beam = Trig("LaserBeam", r, new Vector3(0, -30, 0), new Vector3(2, 60, 4), typeof(ParticleSystem), typeof(Animator), typeof(Boss03Attack03));
        beam.GetComponent<BoxCollider>().enabled = false;
        b.LaserBeam = beam.GetComponent<ParticleSystem>();
        GameObject alien = Fx("alien", typeof(BoxCollider), typeof(SaucerMan));
        alien.GetComponent<BoxCollider>().isTrigger = true;
        alien.GetComponent<BoxCollider>().size = new Vector3(1, 2, 4);
        b.alien = alien;
        // alienBirthPos has no parent, so it stays at alienPos wherever the boss moves; in level
        // 35 that is (1.2, 1.6, 0), left of and below the boss at (3, 6, 0).
        b.alienBirthPos = Sub("alienBirthPos", null).transform;
        b.alienBirthPos.position = alienPos;
        root.SetActive(true);
        return b;
    }

    /// <summary>The old boss BH (Enemy_Boss_1): three body boxes, the zuo/you/zui muzzles, homing bullets from the level's pool, the spiked roller it sends left.</summary>
    public static Enemy_Boss_1 BossBH(Vector3 pos)
    {
        // The bullet prefab is a sphere of radius 0.3 and joins bullet_pool in the same way as the
        // boss 3 bombs.
        GameObject dan = Asset(BulletType.bullet_bossBH_pugongdan_Pre.ToString(), typeof(SphereCollider), typeof(Bullet_bossBH_pugongdan));
        dan.GetComponent<SphereCollider>().radius = 0.3f;
        PathologicalGames_FH.PoolManager.Pools["bullet_pool"].prefabs.Add(dan.transform);
        GameObject root = Inactive("Enemy_Boss_1", null, typeof(BoxCollider));
        // This boss is tagged Enemy rather than EnemyBoss, and its trigger is 4 by 3 by 4 with its
        // centre 1.5 up, so it spans y 0 to 3.
        root.tag = "Enemy";
        root.transform.position = pos;
        BoxCollider box = root.GetComponent<BoxCollider>();
        box.isTrigger = true;
        box.center = new Vector3(0, 1.5f, 0);
        box.size = new Vector3(4, 3, 4);
        Transform r = root.transform;
        Anim(Sub("Modle", r), "idle", "attackread/1", "attack01/0.8", "attack02/0.8", "attack03/0.8", "attackidle", "attackback/1", "die/1.5");
        // Two unit-sized trigger boxes, hand0 and hand1, sit at the root's origin.
        Trig("hand0", r, Vector3.zero, Vector3.one);
        Trig("hand1", r, Vector3.zero, Vector3.one);
        Enemy_Boss_1 e = root.AddComponent<Enemy_Boss_1>();
        e.hpMax = 300;
        // The three muzzles are placed at pos plus fixed offsets: zuo 1 left and you 1 right at
        // height 3, and zui centred at height 4.
        e.zuo = Child("zuo", r, pos + new Vector3(-1, 3, 0)).gameObject;
        e.you = Child("you", r, pos + new Vector3(1, 3, 0)).gameObject;
        e.zui = Child("zui", r, pos + new Vector3(0, 4, 0)).gameObject;
        // The roller prefab is a trigger sphere of radius 2.5 with a mesh child named lun, and its
        // lengh is set to 12.
        e.DaiCiGunLun = Fx("DaiCiGunLun", typeof(SphereCollider), typeof(DaiciGunlunControl));
        e.DaiCiGunLun.GetComponent<SphereCollider>().isTrigger = true;
        e.DaiCiGunLun.GetComponent<SphereCollider>().radius = 2.5f;
        Mesh("lun", e.DaiCiGunLun.transform);
        e.DaiCiGunLun.GetComponent<DaiciGunlunControl>().lengh = 12;
        root.SetActive(true);
        return e;
    }

    /// <summary>The three boss figures on the level map (MapBoss 0 the ball on an Animator, 1 the claw and 2 the gorilla on
    /// Animations; the first two with their emotes), and the speech bubbles they open on the lobby's HUD.</summary>
    static void MapBosses(Transform map)
    {
        Prefab("UI/Lobby/boss1Dialog", typeof(Text));
        Prefab("UI/Lobby/boss2Dialog", typeof(Text));
        // Only MapBoss 0 uses this controller. idletostory plays the 3 s action_story once and
        // then returns to idle. idletostoryfinish enters the looping action_storyfinish through a
        // transition with no source state, which only finishtoidle leaves.
        RuntimeAnimatorController c = new RuntimeAnimatorController();
        c.AddState("idle", Clip("idle", 1, true));
        c.AddState("action_story", Clip("action_story", 3));
        c.AddState("action_storyfinish", Clip("action_storyfinish", 1, true));
        c.AddTransition("idle", "action_story", "idletostory");
        c.AddTransition("action_story", "idle", null);
        c.AddTransition(null, "action_storyfinish", "idletostoryfinish");
        c.AddTransition("action_storyfinish", "idle", "finishtoidle");
        // clips[0] is null because boss 0 uses the Animator; boss 1 gets three 2 s clips and boss
        // 2 one, and only the clips whose names start with idle loop.
        string[][] clips = { null, new[] { "idle02", "die", "attack02" }, new[] { "idle" } };
        for (int id = 0; id < 3; id++)
        {
            GameObject b = Sub("MapBoss" + id, map);
            // The figures stand 8 units apart along local x, at 6, 14 and 22, all at height 3.
            b.transform.localPosition = new Vector3(6 + 8 * id, 3, 0);
            if (id == 0) b.AddComponent<Animator>().runtimeAnimatorController = c;
            else
            {
                Animation a = b.AddComponent<Animation>();
                foreach (string n in clips[id]) a.AddClip(Clip(n, 2, n.StartsWith("idle")), n);
            }
            if (id < 2) Emotes(b.transform);
            // bossID equals the loop index, from 0 to 2.
            b.AddComponent<MapBoss>().bossID = id;
        }
    }
}
