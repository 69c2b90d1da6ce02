// The host's part: the level mechanisms (organs) as their prefabs hold them: the fixed child hierarchies, meshes the
// chapter re-skins, named clips, particles, trigger boxes and the inspector fields. Each returns the organ's script.
using System;
using DG.Tweening;
using PathologicalGames_FH;
using UnityEngine;

public static partial class Scenes
{
    // A root at a world position, built inactive; On() wakes it as the scene load would.
    static GameObject Root(string name, Vector3 pos, params Type[] types)
    {
        GameObject go = Inactive(name, null, types);
        go.transform.position = pos;
        return go;
    }

    static T On<T>(T c) where T : Component
    {
        c.transform.root.gameObject.SetActive(true);
        return c;
    }

    // A child part; Mesh gives it a renderer of two materials (the parts the chapter re-skins).
    static GameObject Part(string name, Transform parent, Vector3 pos = default, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = pos;
        return go;
    }

    static GameObject Mesh(string name, Transform parent, Vector3 pos = default)
    {
        GameObject go = Part(name, parent, pos, typeof(MeshRenderer));
        go.GetComponent<MeshRenderer>().materials = new[] { new Material("m0"), new Material("m1") };
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger = true, Vector3 center = default)
    {
        BoxCollider b = go.AddComponent<BoxCollider>();
        b.size = size;
        b.center = center;
        b.isTrigger = trigger;
        return b;
    }

    // Idle and running clips loop, the others play once.
    static Animation Clips(GameObject go, params string[] names)
    {
        Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        a.playAutomatically = false;
        foreach (string n in names) a.AddClip(new AnimationClip { name = n, wrapMode = n.StartsWith("idle") || n == "run" || n == "xunhuan" || n == "jingzhi" ? WrapMode.Loop : WrapMode.Once }, n);
        return a;
    }

    static ParticleSystem Fx(string name, Transform parent)
    {
        return Part(name, parent, default, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
    }

    // A ground piece of the chapter (ChageDimian, ChageEnd01...): a tree of meshes two deep under the script.
    public static T Reskin<T>(Vector3 pos) where T : OrganBase
    {
        GameObject go = Root(typeof(T).Name, pos, typeof(MeshRenderer));
        go.GetComponent<MeshRenderer>().materials = new[] { new Material("m0"), new Material("m1") };
        for (int i = 0; i < 3; i++)
        {
            Transform c = Mesh("c" + i, go.transform).transform;
            for (int j = 0; j < 3; j++) Mesh("c" + j, c);
        }
        return On(go.AddComponent<T>());
    }

    // The random chest: three chest meshes (big, middle, small) and their textures.
    public static Jg_Chest Chest(Vector3 pos)
    {
        GameObject go = Root("Jg_Chest", pos);
        for (int i = 0; i < 3; i++) Mesh("chest" + i, go.transform);
        Jg_Chest c = go.AddComponent<Jg_Chest>();
        c.tex = new Texture[] { Blank<Texture>("tex0"), Blank<Texture>("tex1"), Blank<Texture>("tex2") };
        return On(c);
    }
    // The pool prefabs the organs spawn: rolling balls and the cannon shell, added to the level's bullet pool.
    public static void OrganPool()
    {
        SpawnPool pool = PoolManager.Pools["bullet_pool"];
        if (pool.prefabs.Exists(t => t.name == "Jg_gunqiu_Pre")) return;
        foreach (string n in new[] { "Jg_gunqiu_Pre", "Jg_gunqiu_z_Pre" })
        {
            GameObject ball = Inactive(n, null, typeof(Rigidbody), typeof(SphereCollider));
            if (n == "Jg_gunqiu_z_Pre") ball.AddComponent<Jg_gunqiu_z>();
            GameObject hit = Part("attack", ball.transform, default, typeof(SphereCollider), typeof(Gunqiu_Attack), typeof(Jg_GQ_attack));
            hit.GetComponent<SphereCollider>().isTrigger = true;
            hit.GetComponent<SphereCollider>().radius = 0.6f;
            Resources.Register("Level/" + n, ball);
            pool.prefabs.Add(ball.transform);
        }
        GameObject shell = Asset("bullet_Jiguan_Shanghaizidan_Pre", typeof(SphereCollider), typeof(bullet_Jiguan_Shanghaizidan));
        shell.GetComponent<SphereCollider>().radius = 0.05f;
        pool.prefabs.Add(shell.transform);
    }

    // Flamethrower: base meshes, and the flame's trigger box under a holder.
    public static Jg_Penhuo Penhuo(Vector3 pos, bool ispen = false)
    {
        GameObject go = Root("Jg_Penhuo", pos);
        Transform model = Part("model", go.transform).transform;
        for (int i = 0; i < 3; i++) Mesh("m" + i, model);
        GameObject fire = Part("fire", Part("holder", go.transform).transform, default, typeof(Jg_Penhuo));
        Box(fire, new Vector3(1, 2, 1), true, new Vector3(0, 1, 0)).enabled = false;
        Jg_Penhuo p = fire.GetComponent<Jg_Penhuo>();
        p.eff = Fx("eff", fire.transform);
        p.anima = Clips(model.gameObject, "idle", "attack");
        p.ispen = ispen;
        p.time_interval = 0.5f;
        p.time_Continued = 1;
        return On(p);
    }

    // Linked flamethrower; the camera may look at it. target: the next one it lights.
    public static Jg_Penhuo_liandong PenhuoLiandong(Vector3 pos, Jg_Penhuo_liandong target = null)
    {
        GameObject go = Root("Jg_Penhuo_liandong", pos, typeof(LookOrganControl));
        Box(go, new Vector3(1, 2, 1), true, new Vector3(0, 1, 0));
        Jg_Penhuo_liandong p = go.AddComponent<Jg_Penhuo_liandong>();
        p.anima = Clips(go, "attack", "idle");
        p.eff_huo = Fx("eff_huo", go.transform);
        p.time_penhuoMax = 1;
        p.time_intervalMax = 1;
        p.targettrans = target?.transform;
        go.GetComponent<LookOrganControl>().moveToOrganTimeMax = 0.5f;
        return On(p);
    }

    // Falling spear over a frame (child 1) and a cap (child 2); a trigger spear drops when the bear steps in its zone.
    public static Jg_Spear_Attack Spear(Vector3 pos, bool trigger = false)
    {
        GameObject go = Root("Jg_Spear", pos);
        GameObject spear = Part("spear", go.transform, default, typeof(Jg_Spear_Attack));
        Box(spear, new Vector3(0.4f, 2, 0.4f), true, new Vector3(0, 1, 0));
        Mesh("frame", go.transform);
        Mesh("m", Part("cap", go.transform).transform);
        Jg_Spear_Attack a = spear.GetComponent<Jg_Spear_Attack>();
        a.type = trigger ? Jg_Spear_Attack.State_Spear.trigger : Jg_Spear_Attack.State_Spear.loop;
        a.endValue = -3;
        a.downTime = 0.5f;
        a.reduTime = 1;
        a.suspend_time = 0.5f;
        if (trigger) Box(Part("zone", go.transform, new Vector3(0, -3, 0), typeof(Jg_Spear_trigger)), new Vector3(2, 2, 2)).GetComponent<Jg_Spear_trigger>().jg_Spear_Attack = a;
        return On(a);
    }

    // Spike block that falls when the bear walks into the zone under it.
    public static Jg_dici2Attack Dici2(Vector3 pos, Dici2 type)
    {
        GameObject go = Root("Jg_dici2", pos);
        GameObject block = Part("dici", go.transform, default, typeof(Jg_dici2Attack));
        Box(block, Vector3.one);
        Jg_dici2Attack d = block.GetComponent<Jg_dici2Attack>();
        d.type = type;
        d.downhight = 3;
        d.downtime = 0.5f;
        d.redutime = 0.5f;
        Box(Part("zone", go.transform, new Vector3(0, -3, 0), typeof(jg_Dici2Trigger)), new Vector3(1, 2, 2)).GetComponent<jg_Dici2Trigger>().dici2 = d;
        return On(d);
    }

    // Ground spikes: child 0 the spikes with their box, child 1 the base.
    public static Organ_DiCi DiCi(Vector3 pos, bool auto = true)
    {
        GameObject go = Root("Organ_DiCi", pos);
        Box(Mesh("ci", go.transform), Vector3.one);
        Mesh("di", go.transform);
        Organ_DiCi d = go.AddComponent<Organ_DiCi>();
        d.isAutoUpData = auto;
        d.time_on = 1;
        return On(d);
    }

    // Spiked roller that rolls between its start and lengh to the left; child 0 spins.
    public static DaiciGunlunControl Gunlun(Vector3 pos, DaiciGunlunControl.ActionGunlun state, float lengh, float time)
    {
        GameObject go = Root("DaiciGunlun", pos, typeof(SphereCollider));
        go.GetComponent<SphereCollider>().isTrigger = true;
        Mesh("lun", go.transform);
        DaiciGunlunControl d = go.AddComponent<DaiciGunlunControl>();
        d.state = state;
        d.lengh = lengh;
        d.time = time;
        return On(d);
    }

    // Spiked roller on a DOTweenPath, moving only while the bear is on its layer.
    public static Jg_DaiciGunlun_path GunlunPath(Vector3 pos, params Vector3[] wps)
    {
        GameObject go = Root("Jg_DaiciGunlun_path", pos, typeof(SphereCollider));
        go.GetComponent<SphereCollider>().isTrigger = true;
        DOTweenPath path = go.AddComponent<DOTweenPath>();
        path.autoPlay = false;
        path.duration = 1;
        path.easeType = Ease.Linear;
        path.pathType = PathType.Linear;
        path.wps.AddRange(wps);
        Jg_DaiciGunlun_path g = go.AddComponent<Jg_DaiciGunlun_path>();
        g.tween = path;
        return On(g);
    }

    // Zone that drops a spiked roller (a rigidbody prefab with the hurting trigger under it) from pos.
    public static Jg_Gl_Creat GunlunDrop(Vector3 pos, Vector3 drop)
    {
        GameObject lun = Inactive("DaiciGunLun", null, typeof(Rigidbody), typeof(SphereCollider));
        GameObject hit = Part("ci", lun.transform, default, typeof(SphereCollider), typeof(Organ_DaiCiGunLun_rigidbody));
        hit.GetComponent<SphereCollider>().isTrigger = true;
        hit.GetComponent<SphereCollider>().radius = 0.7f;
        Resources.Register("Level/DaiciGunLun", lun);
        GameObject go = Root("Jg_Gl_Creat", pos, typeof(Jg_Gl_Creat));
        Box(go, new Vector3(2, 2, 2), true, new Vector3(0, 1, 0));
        Jg_Gl_Creat c = go.GetComponent<Jg_Gl_Creat>();
        c.DaiciGunLun = lun.GetComponent<Rigidbody>();
        c.pos = Part("pos", go.transform);
        c.pos.transform.position = drop;
        return On(c);
    }

    // Zone that spawns rolling balls at creat_Position while the bear stays in it.
    public static Jg_Creat_Gunqiu GunqiuZone(Vector3 pos, Vector3 creat)
    {
        OrganPool();
        GameObject go = Root("Jg_Creat_Gunqiu", pos, typeof(Jg_Creat_Gunqiu));
        Box(go, new Vector3(2, 2, 2), true, new Vector3(0, 1, 0));
        Jg_Creat_Gunqiu c = go.GetComponent<Jg_Creat_Gunqiu>();
        c.creat_Position = Part("creat", go.transform).transform;
        c.creat_Position.position = creat;
        return On(c);
    }

    public static Jg_Gunqiu_z_Creat GunqiuZ(Vector3 pos)
    {
        OrganPool();
        return On(Root("Jg_Gunqiu_z_Creat", pos, typeof(Jg_Gunqiu_z_Creat)).GetComponent<Jg_Gunqiu_z_Creat>());
    }

    // Fixed cannon: base (child 0), stand (child 1/1) and the barrel with its fire clip.
    public static GudingPaoTongControl Paotong(Vector3 pos, float angle)
    {
        OrganPool();
        GameObject go = Root("GudingPaoTong", pos);
        Mesh("base", go.transform);
        Transform stand = Part("stand", go.transform).transform;
        Part("x", stand);
        Mesh("m", stand);
        GudingPaoTongControl g = go.AddComponent<GudingPaoTongControl>();
        g.obj_paoGuan = Part("paoguan", go.transform, new Vector3(0, 1, 0));
        Clips(g.obj_paoGuan, "Take 001");
        g.attack_eff = Fx("eff", g.obj_paoGuan.transform);
        g.angle = angle;
        g.maxtime = 1;
        g.fasheli = 10;
        return On(g);
    }

    // Turret: turns its head (child 0) toward the bear in its zone and fires.
    public static Jg_k_paotong Turret(Vector3 pos)
    {
        OrganPool();
        GameObject go = Root("Jg_k_paotong", pos);
        Box(go, new Vector3(12, 6, 2));
        Transform head = Part("head", go.transform).transform;
        Part("x", head);
        Mesh("m", head);
        Transform foot = Part("foot", go.transform).transform;
        Part("x", foot);
        Part("y", foot);
        Mesh("m", foot);
        Jg_k_paotong k = go.AddComponent<Jg_k_paotong>();
        k.obj_paoGuan = Part("paoguan", head, new Vector3(1, 0, 0));
        Clips(k.obj_paoGuan, "idle", "attack");
        k.t_shuiJing = Part("shuijing", go.transform).transform;
        k.attack_eff = Fx("eff", head);
        k.timeMax = 1;
        k.fasheli = 10;
        return On(k);
    }
    static Transform Point(string name, Vector3 pos)
    {
        Transform t = new GameObject(name).transform;
        t.position = pos;
        return t;
    }

    // Barrel launcher: swallows the bear, fires it from the muzzle (startTransfrom) to the target.
    public static Organ_JumpBed JumpBed(Vector3 pos, Vector3 target)
    {
        GameObject go = Root("Organ_JumpBed", pos);
        Box(go, new Vector3(1, 1, 1), true, new Vector3(0, 0.5f, 0));
        Part("x", go.transform);
        Mesh("paotong", go.transform);
        Clips(go, "idle01", "attack01");
        Organ_JumpBed j = go.AddComponent<Organ_JumpBed>();
        j.startTransfrom = Part("start", go.transform, new Vector3(0, 2, 0)).transform;
        j.targetTransform = Point("target", target);
        j.time = 1;
        j.eff_xi = Fx("eff_xi", go.transform);
        j.eff_attack = Fx("eff_attack", go.transform);
        return On(j);
    }

    // Spring pad: throws the bear from where it stands to the target.
    public static Jg_TanChuang TanChuang(Vector3 pos, Vector3 target)
    {
        GameObject go = Root("Jg_TanChuang", pos);
        Box(go, new Vector3(1, 0.5f, 1), true, new Vector3(0, 0.25f, 0));
        Jg_TanChuang t = go.AddComponent<Jg_TanChuang>();
        t.targetTransform = Point("target", target);
        t.time = 1;
        t.eff_idle = Fx("eff_idle", go.transform);
        t.eff_chufa = Fx("eff_chufa", go.transform);
        return On(t);
    }

    // Bounce pad: the pad model (child with the clips) and the bounce trigger.
    public static JumpBedControl Tiaochuang(Vector3 pos, Vector3? target)
    {
        GameObject go = Root("JumpBed", pos);
        Box(go, new Vector3(1, 0.5f, 1), true, new Vector3(0, 0.25f, 0));
        GameObject model = Part("model", go.transform);
        Part("x", model.transform);
        Mesh("m", model.transform);
        Clips(model, "idle", "attack");
        JumpBedControl j = go.AddComponent<JumpBedControl>();
        j.targettransform = target == null ? null : Point("target", target.Value);
        j.time = 1;
        return On(j);
    }

    // Flower pad (食人花), on the ground or in the air.
    public static Jg_Tiaotai_zhiwu Tiaotai(Vector3 pos, Vector3 target, Jg_Tiaotai_zhiwu.State_position type)
    {
        GameObject go = Root("Jg_Tiaotai_zhiwu", pos);
        Box(go, new Vector3(1, 0.5f, 1), true, new Vector3(0, 0.25f, 0));
        Clips(Part("hua", go.transform), "dakai", "jingzhi", "xunhuan", "dimiantiaotai");
        Jg_Tiaotai_zhiwu t = go.AddComponent<Jg_Tiaotai_zhiwu>();
        t.type = type;
        t.targettransform = Point("target", target);
        t.time = 1;
        return On(t);
    }

    // Cannon that shoots the bear to a target, maybe on another layer.
    public static Jiguan_Dapao Dapao(Vector3 pos, Vector3 target)
    {
        GameObject go = Root("Jiguan_Dapao", pos);
        Box(go, new Vector3(1, 1, 1), true, new Vector3(0, 0.5f, 0));
        Clips(go, "idle01", "attack01");
        Jiguan_Dapao d = go.AddComponent<Jiguan_Dapao>();
        d.targetTransfrom = Point("target", target);
        d.time = 1;
        return On(d);
    }
    // A platform on the map layer: its solid top and the trigger above that carries the bear.
    static GameObject Platform(string name, Vector3 pos, float width, params Type[] types)
    {
        GameObject go = Root(name, pos, types);
        go.layer = 11;
        Box(go, new Vector3(width, 0.5f, 2), false, new Vector3(0, -0.25f, 0));
        Box(go, new Vector3(width, 1, 2), true, new Vector3(0, 0.5f, 0));
        return go;
    }

    // Conveyor belt: the belt model with its run clip; the camera may look at it to turn it round.
    public static Jg_one_way Belt(Vector3 pos)
    {
        GameObject go = Platform("Jg_one_way", pos, 4, typeof(LookOrganControl));
        GameObject belt = Part("belt", go.transform);
        Mesh("m0", belt.transform);
        Mesh("m1", belt.transform);
        Jg_one_way w = go.AddComponent<Jg_one_way>();
        w.animation_c = Clips(belt, "run");
        w.trans = new Transform[0];
        return On(w);
    }

    // Lift: platform mesh (child 0), the lock that opens first, and the path points it goes up and down.
    public static Tiaobancontrol Lift(Vector3 pos, Vector3 top, bool ismove)
    {
        GameObject go = Platform("Tiaoban", pos, 2, typeof(LookOrganControl));
        Mesh("ban", go.transform);
        Tiaobancontrol t = go.AddComponent<Tiaobancontrol>();
        GameObject lok = Part("lock", go.transform);
        Mesh("m", lok.transform);
        t.lock_animation = Clips(lok, "dakai");
        t.eff = Fx("eff", go.transform);
        t.trans = new[] { Point("p0", pos), Point("p1", top) };
        t.ismove = ismove;
        t.type = Tiaobancontrol.lifttype.speed;
        t.time_end = 1;
        t.time_stop = 0.5f;
        go.GetComponent<LookOrganControl>().moveToOrganTimeMax = 0.5f;
        return On(t);
    }

    // Crumbling platform: model (child 0 with four meshes) that shakes, falls apart and grows back; its burst (child 1), and the
    // later chapters' burst (child 2).
    public static Tiaoban2Control Crumble(Vector3 pos)
    {
        GameObject go = Platform("Tiaoban2", pos, 2);
        Transform model = Part("model", go.transform).transform;
        for (int i = 0; i < 5; i++) Mesh("m" + i, model);
        Tiaoban2Control t = go.AddComponent<Tiaoban2Control>();
        t.ani = Clips(model.gameObject, "tanta", "psft");
        t.eff = Fx("eff", go.transform);
        Fx("eff1", go.transform);
        return On(t);
    }

    // Ferry: two gate models (mesh 5 of each), the gate boxes and the path it crosses.
    public static Jg_futai_z Ferry(Vector3 pos, params Vector3[] path)
    {
        GameObject go = Platform("Jg_futai_z", pos, 2);
        Jg_futai_z f = go.AddComponent<Jg_futai_z>();
        foreach (string side in new[] { "zuo", "you" })
        {
            Transform m = Part(side, go.transform).transform;
            for (int i = 0; i < 6; i++) Mesh("m" + i, m);
        }
        f.zuo = Box(Part("zuomen", go.transform, new Vector3(-1, 0.5f, 0)), new Vector3(0.2f, 1, 2), false);
        f.you = Box(Part("youmen", go.transform, new Vector3(1, 0.5f, 0)), new Vector3(0.2f, 1, 2), false);
        f.anima_mudianti = Clips(go, Enum.GetNames(typeof(Jg_futai_z.Animation_state)));
        f.trans = Array.ConvertAll(path, p => Point("p", p));
        f.type_start = Jg_futai_z.Start_type.zuo;
        f.type_mudi = Jg_futai_z.Mudi_type.you;
        f.speed_time = 1;
        return On(f);
    }

    public static Jg_Deng Lantern(Vector3 pos)
    {
        Jg_Deng d = Root("Jg_Deng", pos).AddComponent<Jg_Deng>();
        d.Target = 1;
        return On(d);
    }
    static T Zone<T>(string name, Vector3 pos, Vector3 size) where T : Component
    {
        GameObject go = Root(name, pos, typeof(T));
        Box(go, size, true, new Vector3(0, size.y / 2, 0));
        return go.GetComponent<T>();
    }

    // Ladder: its rungs and the climbing zone, with the zone to step down onto it.
    public static Tizicontrol Ladder(Vector3 pos)
    {
        Tizicontrol t = Zone<Tizicontrol>("Tizi", pos, new Vector3(1, 6, 1));
        Mesh("m0", t.transform);
        Mesh("m1", t.transform);
        Box(Part("xia", t.transform, default, typeof(XiatiziControl)), Vector3.one, true, new Vector3(0, 0.5f, 0));
        return On(t);
    }

    // Wire at height y: the bear hangs offsetvalue under it.
    public static GangsiControl Wire(Vector3 pos, float length)
    {
        GameObject go = Root("Gangsi", pos, typeof(GangsiControl));
        Box(go, new Vector3(length, 0.5f, 1));
        go.GetComponent<GangsiControl>().offsetvalue = -1.5f;
        return On(go.GetComponent<GangsiControl>());
    }

    public static Huaticontrol Slide(Vector3 pos, float length)
    {
        return On(Zone<Huaticontrol>("Huati", pos, new Vector3(length, 2, 1)));
    }

    // Inner-side passage with its torches.
    public static NeiceControl Neice(Vector3 pos, Vector3 size)
    {
        NeiceControl n = Zone<NeiceControl>("Neice", pos, size);
        n.fires = new[] { Fx("fire0", n.transform), Fx("fire1", n.transform) };
        n.lumian = new GameObject[0];
        return On(n);
    }

    // Layer-change pad: its two meshes beside it and the glow it lights.
    public static Jg_CengjiControl CengjiPad(Vector3 pos)
    {
        GameObject go = Root("Cengji", pos);
        Mesh("m0", go.transform);
        Mesh("m1", go.transform);
        GameObject pad = Part("pad", go.transform, default, typeof(Jg_CengjiControl));
        Box(pad, new Vector3(1, 1, 1), true, new Vector3(0, 0.5f, 0));
        Jg_CengjiControl c = pad.GetComponent<Jg_CengjiControl>();
        c.eff = new[] { Fx("eff", pad.transform) };
        return On(c);
    }

    public static New_Huamian1 Huamian1(Vector3 pos, Jg_CengjiControl jg)
    {
        New_Huamian1 h = Zone<New_Huamian1>("Huamian1", pos, new Vector3(2, 2, 1));
        h.jg = jg;
        return On(h);
    }

    public static New_Huamian2 Huamian2(Vector3 pos, Jg_CengjiControl jg)
    {
        New_Huamian2 h = Zone<New_Huamian2>("Huamian2", pos, new Vector3(2, 2, 1));
        h.jg = jg;
        return On(h);
    }

    // Climbing wall: its model (child 0) and, beside it, the zone that catches a jumping bear.
    public static Jg_PaQiang_new ClimbWall(Vector3 pos)
    {
        GameObject go = Root("PaQiang", pos);
        Transform model = Part("model", go.transform).transform;
        Mesh("m0", model);
        Mesh("m1", model);
        GameObject zone = Part("zone", go.transform, new Vector3(0, 1.6f, 0), typeof(Jg_PaQiang_new));
        Box(zone, new Vector3(1, 3, 1), true, new Vector3(0, 1.5f, 0));
        return On(zone.GetComponent<Jg_PaQiang_new>());
    }

    public static Jg_XiaChanDong DrillSpot(Vector3 pos)
    {
        return On(Zone<Jg_XiaChanDong>("XiaChanDong", pos, new Vector3(2, 1, 1)));
    }

    // Path of child points the bear is carried along.
    public static BearPath PathRide(Vector3 pos, float time, params Vector3[] points)
    {
        GameObject go = Root("BearPath", pos);
        Box(go, new Vector3(1, 2, 1), true, new Vector3(0, 1, 0));
        foreach (Vector3 p in points) Part("p", go.transform).transform.position = p;
        BearPath b = go.AddComponent<BearPath>();
        b.time = time;
        b.type = PathType.Linear;
        return On(b);
    }

    // DOTweenPath ride: child 0 runs the path; its end is wired to pathFinish as in the scene.
    public static BearPathDoTween PathRideDoTween(Vector3 pos, params Vector3[] wps)
    {
        GameObject go = Root("BearPathDoTween", pos);
        Box(go, new Vector3(1, 1, 1), true);
        BearPathDoTween b = go.AddComponent<BearPathDoTween>();
        DOTweenPath path = Part("path", go.transform).AddComponent<DOTweenPath>();
        path.autoPlay = false;
        path.duration = 1;
        path.easeType = Ease.Linear;
        path.pathType = PathType.Linear;
        path.wps.AddRange(wps);
        path.onComplete = b.pathFinish;
        return On(b);
    }

    // Swing ring: the ring mesh (child 0) and the hidden point the claw hangs on.
    public static Organ_DiaoHuan SwingRing(Vector3 pos)
    {
        GameObject go = Root("DiaoHuan", pos);
        Mesh("huan", go.transform);
        Organ_DiaoHuan d = go.AddComponent<Organ_DiaoHuan>();
        d.traR = Part("traR", go.transform, new Vector3(0, -4, 0), typeof(MeshRenderer)).transform;
        d.traR.eulerAngles = new Vector3(0, 0, 270);
        d.point = d.traR;
        return On(d);
    }

    // Victory gate: the door that opens and the zone in it, standing on the ground.
    public static ShengliControl Gate(Vector3 pos)
    {
        ShengliControl g = Zone<ShengliControl>("Shengli", pos + Vector3.down, new Vector3(1, 3, 2));
        g.animationMen = Clips(Part("men", g.transform), "chuchang02");
        return On(g);
    }

    // Teleporter: door mesh (child 0), exit, the camera's fixed point and the flash prefab.
    public static Jg_ChuanSongMen Teleporter(Vector3 pos, Vector3 exit)
    {
        Jg_ChuanSongMen c = Zone<Jg_ChuanSongMen>("ChuanSongMen", pos, new Vector3(1, 2, 1));
        Mesh("men", c.transform);
        c.exitTrans = Point("exit", exit);
        c.tra_cameraLook = Part("look", c.transform, new Vector3(0, 2, -8)).transform;
        c.effect = Inactive("effect", null, typeof(ParticleSystem));
        Resources.Register("Level/ChuanSongMenEffect", c.effect);
        return On(c);
    }
    // A body that falls and is pushed with a CharacterController, and the trigger that feels the bear beside it.
    static GameObject Pushable(string name, Vector3 pos, params Type[] types)
    {
        GameObject go = Root(name, pos, types);
        CharacterController cc = go.AddComponent<CharacterController>();
        cc.center = new Vector3(0, 0.5f, 0);
        cc.height = 1;
        cc.radius = 0.5f;
        Box(go, new Vector3(1.2f, 1, 1.2f), true, new Vector3(0, 0.5f, 0));
        return go;
    }

    // Box spawner with its box prefab: model (child 0), shadow (child 1), the top trigger (child 2) and the burst; the box's own
    // trigger reaches above it, round a bear standing on it.
    public static Jg_xiangzi_creat BoxSpawner(Vector3 pos)
    {
        GameObject box = Pushable("xiangzi", Vector3.zero);
        box.GetComponent<BoxCollider>().size = new Vector3(1.2f, 1.5f, 1.2f);
        box.GetComponent<BoxCollider>().center = new Vector3(0, 0.75f, 0);
        Mesh("model", box.transform);
        Part("shadow", box.transform);
        Box(Part("top", box.transform, new Vector3(0, 1, 0), typeof(Jg_xiangziTrigger)), new Vector3(1, 0.3f, 1), true, new Vector3(0, 0.15f, 0));
        box.AddComponent<TuiXiangziControl>().eff = Fx("eff", box.transform);
        Resources.Register("Level/xiangzi", box);
        Jg_xiangzi_creat c = Zone<Jg_xiangzi_creat>("Jg_xiangzi_creat", pos, new Vector3(3, 2, 1));
        c.xiangzi = box;
        return On(c);
    }

    // Ball the bear rolls: solid sphere, the wider trigger sphere, and the body kept above it.
    public static PlayerBall Ball(Vector3 pos)
    {
        GameObject go = Root("PlayerBall", pos + new Vector3(0, 0.5f, 0), typeof(MeshRenderer), typeof(Rigidbody));
        go.AddComponent<SphereCollider>();
        go.AddComponent<SphereCollider>().isTrigger = true;
        go.GetComponents<SphereCollider>()[1].radius = 1;
        PlayerBall b = go.AddComponent<PlayerBall>();
        b.trigger = Root("trigger", pos, typeof(Rigidbody)).GetComponent<Rigidbody>();
        b.trigger.isKinematic = true;
        b.trigger.gameObject.SetActive(true);
        b.force = 10;
        return On(b);
    }

    // Stone ball pushed along its layer; the limit box under it keeps it on the nearest layer.
    public static Jg_Gunqiu_xin StoneBall(Vector3 pos)
    {
        GameObject go = Pushable("Gunqiu_xin", pos, typeof(Jg_Gunqiu_xin));
        Jg_Limit_GunQiu limit = Part("limit", go.transform, default, typeof(Jg_Limit_GunQiu)).GetComponent<Jg_Limit_GunQiu>();
        Box(limit.gameObject, new Vector3(0.2f, 0.2f, 0.2f));
        Box(Part("wai", go.transform, default, typeof(Jg_TuiGunqiu)), new Vector3(1.4f, 1, 1), true, new Vector3(0, 0.5f, 0)).GetComponent<Jg_TuiGunqiu>().limitbox = limit;
        return On(go.GetComponent<Jg_Gunqiu_xin>());
    }
    // Lever: its three meshes, the pull clips and the box the bat strikes; turned to face right (90) or left (270).
    public static Organ_LaGanJiGuan Lever(Vector3 pos, float rotY, OrganBase lookAt, params OrganBase[] jg)
    {
        GameObject go = Root("LaGan", pos);
        go.transform.eulerAngles = new Vector3(0, rotY, 0);
        for (int i = 0; i < 3; i++) Mesh("m" + i, go.transform);
        Box(go, Vector3.one, true, new Vector3(0, 0.5f, 0));
        Clips(go, "kaiqiqian", "kaiqi", "kaiqihou");
        Organ_LaGanJiGuan l = go.AddComponent<Organ_LaGanJiGuan>();
        l.obj_LookAt = lookAt;
        l.jg = Array.ConvertAll(jg, o => o.gameObject);
        return On(l);
    }

    // Gear switch: every child is a mesh, the gear among them.
    public static Jg_lgkg GearSwitch(Vector3 pos, OrganBase lookAt, params OrganBase[] jg)
    {
        GameObject go = Root("lgkg", pos);
        Box(go, Vector3.one, true, new Vector3(0, 0.5f, 0));
        Mesh("base", go.transform);
        Jg_lgkg g = go.AddComponent<Jg_lgkg>();
        g.gear = Mesh("gear", go.transform);
        g.obj_LookAt = lookAt;
        g.jg = Array.ConvertAll(jg, o => o.gameObject);
        return On(g);
    }

    // A door the camera looks at: Organ_ShiMen / Jg_ShiMen2 (door model with the clips, its blocking box, mesh 2).
    public static T StoneDoor<T>(Vector3 pos) where T : OrganBase
    {
        GameObject go = Root(typeof(T).Name, pos, typeof(LookOrganControl));
        Box(go, new Vector3(1, 3, 2), false, new Vector3(0, 1.5f, 0));
        GameObject men = Part("men", go.transform);
        Clips(men, "jingzhi", "guanbi", "dakaihou", "dakaiguocheng", "bi", "bihe", "dakai", "kai");
        Part("x", go.transform);
        Mesh("m", go.transform);
        T t = go.AddComponent<T>();
        if (t is Jg_ShiMen2 s) s.Men = men;
        return On(t);
    }

    // Door that slides and swings open: frame (child 0), door mesh of two materials (child 1) that moves.
    public static Jg_ShiMen_xin SwingDoor(Vector3 pos)
    {
        GameObject go = Root("ShiMen_xin", pos, typeof(LookOrganControl));
        Mesh("kuang", go.transform);
        Jg_ShiMen_xin d = go.AddComponent<Jg_ShiMen_xin>();
        d.men = Mesh("men", go.transform).transform;
        return On(d);
    }

    // Gear bridge: the gear the bat turns and the bridge it drives along z onto the next layer.
    public static Jg_Bridge GearBridge(Vector3 pos, Vector3 bridge)
    {
        GameObject go = Root("Jg_Bridge", pos);
        Box(go, Vector3.one, true, new Vector3(0, 0.5f, 0));
        Jg_Bridge b = go.AddComponent<Jg_Bridge>();
        b.gear = Part("gear", go.transform).transform;
        b.targetBridge = Root("bridge", bridge).transform;
        Box(Part("ban", b.targetBridge), new Vector3(2, 0.5f, 4), false);
        b.targetBridge.gameObject.SetActive(true);
        b.type = Jg_Bridge.state_Layer.one_two;
        return On(b);
    }

    // Expansion bridge: pillar (child 1 mesh, hit clips) that sinks, the ring, three planks and the road it shows.
    public static Jg_Expansion_Bridge ExpansionBridge(Vector3 pos, int hits)
    {
        GameObject go = Root("Expansion_Bridge", pos);
        Box(go, Vector3.one, true, new Vector3(0, 0.5f, 0));
        Mesh("m", Part("base", go.transform).transform);
        Jg_Expansion_Bridge e = go.AddComponent<Jg_Expansion_Bridge>();
        e.zhuzi = Part("zhuzi", go.transform).transform;
        Part("x", e.zhuzi);
        Mesh("m", e.zhuzi);
        Clips(e.zhuzi.gameObject, "jingzhi", "attack");
        e.yuanhuan = Mesh("yuanhuan", go.transform).transform;
        e.muban = new[] { Mesh("muban0", go.transform).transform, Mesh("muban1", go.transform).transform, Mesh("muban2", go.transform).transform };
        e.lu = Part("lu", go.transform);
        e.eff = Fx("eff", go.transform);
        e.type = Type_Bridge.you;
        e.time_Max = hits;
        return On(e);
    }

    // Wall that blows up: the wall model with its clips and meshes, the cracks and the blast.
    public static Jg_qiang_blast BlastWall(Vector3 pos)
    {
        GameObject go = Root("qiang_blast", pos);
        Box(go, new Vector3(1, 3, 2), true, new Vector3(0, 1.5f, 0));
        GameObject wall = Part("qiang", go.transform);
        Mesh("m0", wall.transform);
        Mesh("m1", wall.transform);
        Clips(wall, "idle", "baozha");
        Jg_qiang_blast q = go.AddComponent<Jg_qiang_blast>();
        q.eff = Fx("eff", go.transform);
        q.eff_qiang = Part("eff_qiang", go.transform);
        return On(q);
    }

    // Buoy: the float that spins, whole and broken models, the blast, and its two boxes.
    public static Jg_nydg Buoy(Vector3 pos)
    {
        GameObject go = Root("Jg_nydg", pos);
        Box(go, Vector3.one, true, new Vector3(0, 0.5f, 0));
        Box(go, new Vector3(2, 0.5f, 2), false, new Vector3(0, -0.25f, 0));
        Jg_nydg n = go.AddComponent<Jg_nydg>();
        n.piaofuwu = Part("piaofuwu", go.transform);
        n.wanhao = Part("wanhao", n.piaofuwu.transform);
        n.ps = Part("ps", n.piaofuwu.transform);
        n.ps.SetActive(false);
        n.eff_baozha = Fx("eff", go.transform);
        return On(n);
    }

    public static T LayerZone<T>(Vector3 pos) where T : Component
    {
        return On(Zone<T>(typeof(T).Name, pos, new Vector3(2, 2, 1)));
    }
    // Gem socket: the plate (child 0) and three sockets (children 1..3: diamond, triangle, circle), each with its gem
    // (hidden) and the hand hint; the organ it opens once all three are in.
    public static Organ_BaoshiControl GemSocket(Vector3 pos, OrganBase lookAt)
    {
        GameObject go = Root("BaoshiControl", pos);
        Box(go, new Vector3(4, 2, 2), true, new Vector3(0, 1, 0));
        Mesh("pan", go.transform);
        for (int i = 0; i < 3; i++)
        {
            GameObject socket = Part("socket" + i, go.transform, new Vector3(i - 1, 1.5f, -1));
            Box(socket, new Vector3(0.5f, 0.5f, 0.5f), false);
            Part("gem", socket.transform).SetActive(false);
            Part("hand", socket.transform);
            socket.AddComponent<Organ_BaoShi_mouseBox>().type = (Organ_BaoshiControl.BaoShi_Type)i;
        }
        Organ_BaoshiControl b = go.AddComponent<Organ_BaoshiControl>();
        b.nolight = new Material("nolight");
        b.bright = new Material("bright");
        b.obj_LookAt = lookAt.gameObject;
        b.obj_cameraLookAt = Part("look", go.transform, new Vector3(0, 2, -6));
        b.tra_bearPoint = Part("bear", go.transform, new Vector3(0, 0, -1)).transform;
        return On(b);
    }
}
