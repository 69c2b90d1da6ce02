// The host's part: the enemies a level scene holds, each built as its prefab holds it, and the enemy bullets of the level's pool.
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static readonly string[] EnemyLoops = { "run01", "run02", "run", "idle01", "idle", "taozouidle01" };

    static GameObject Sub(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        return go;
    }

    // A trigger box on the enemy with the given scripts.
    static GameObject Trig(string name, Transform parent, Vector3 center, Vector3 size, params Type[] types)
    {
        GameObject go = Sub(name, parent, types.Prepend(typeof(BoxCollider)).ToArray());
        BoxCollider b = go.GetComponent<BoxCollider>();
        b.isTrigger = true;
        b.center = center;
        b.size = size;
        return go;
    }

    // Clips "name" or "name/seconds"; the first plays when the enemy wakes.
    static Animation Anim(GameObject go, params string[] clips)
    {
        Animation a = go.AddComponent<Animation>();
        foreach (string c in clips)
        {
            string[] p = c.Split('/');
            AnimationClip clip = new AnimationClip { name = p[0], wrapMode = EnemyLoops.Contains(p[0]) ? WrapMode.Loop : WrapMode.Once };
            if (p.Length > 1) clip.length = float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture);
            a.AddClip(clip, p[0]);
        }
        return a;
    }

    // The root (tag Enemy, CharacterController standing on pos) with the enemy script, its model at child 0 (the renderer at
    // child(0).child(1)) and its shadow.
    static T Body<T>(Vector3 pos, out GameObject model, params string[] clips) where T : EnemyBase
    {
        GameObject root = Inactive(typeof(T).Name, null, typeof(CharacterController));
        root.tag = "Enemy";
        root.transform.position = pos;
        CharacterController cc = root.GetComponent<CharacterController>();
        cc.center = new Vector3(0, 0.5f, 0);
        cc.height = 1;
        cc.radius = 0.4f;
        model = Sub("Modle", root.transform);
        Anim(model, clips);
        Sub("bone", model.transform);
        Sub("mesh", model.transform, typeof(MeshRenderer));
        T e = root.AddComponent<T>();
        e.ShadowCaster = Sub("ShadowCaster", root.transform);
        return e;
    }

    static Renderer Look(GameObject model) { return model.transform.GetChild(1).GetComponent<Renderer>(); }

    // The health bar: a canvas holding the slider, under the UI object the enemy keeps upright.
    static GameObject HealthUI(Transform root, out Canvas canvas, out GameObject slider)
    {
        GameObject ui = Sub("EnemyUI", root);
        ui.transform.localPosition = new Vector3(0, 1.6f, 0);
        canvas = Sub("Canvas", ui.transform, typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
        slider = Sub("Health", canvas.transform, typeof(RectTransform), typeof(Slider));
        return ui;
    }

    static BQ_Effect Emotes(Transform root)
    {
        BQ_Effect bq = Sub("bq", root).AddComponent<BQ_Effect>();
        bq.obj_AllBQ = Enumerable.Range(0, 3).Select(i => Sub("bq" + i, bq.transform)).ToArray();
        foreach (GameObject b in bq.obj_AllBQ) b.SetActive(false);
        return bq;
    }

    static ParticleSystem Eff(string name, Transform parent) { return Sub(name, parent, typeof(ParticleSystem)).GetComponent<ParticleSystem>(); }

    // The head the bear stomps, the body that hurts on touch, and the eyes: the near one (attack) and the far one (notice).
    static GameObject Head(Transform root) { return Trig("caitaBox", root, new Vector3(0, 1.15f, 0), new Vector3(0.8f, 0.3f, 0.8f), typeof(BearStampedeAttack)); }

    static GameObject Touch(string name, Transform root) { return Trig(name, root, new Vector3(0, 0.5f, 0), new Vector3(1.1f, 0.9f, 1.1f), typeof(EnemyAttack)); }

    static EnemyTriggerBox Eye(Transform root, float reach) { return Trig("EnemyTriggerBox", root, new Vector3(reach / 2 - 0.25f, 0.5f, 0), new Vector3(reach + 0.5f, 2, 1)).AddComponent<EnemyTriggerBox>(); }

    static FaXianBox FarEye(Transform root) { return Trig("FaXianBox", root, new Vector3(2.5f, 0.5f, 0), new Vector3(7, 2, 1)).AddComponent<FaXianBox>(); }

    static T Wake<T>(T e) where T : Component
    {
        e.gameObject.SetActive(true);
        return e;
    }

    /// <summary>DaiMeng (呆萌): melee, may burrow; attack box on at frame 8 of attack01.</summary>
    public static Enemy_DaiMeng DaiMeng(Vector3 pos)
    {
        Enemy_DaiMeng d = Body<Enemy_DaiMeng>(pos, out GameObject model, "run01/0.767", "attack01/0.633", "die01", "faxian01", "taozou01", "taozouidle01", "zuanchulai01");
        Transform r = d.transform;
        d.DaiMeng_Modle = model;
        d._mRender = Look(model);
        d.DaiMengHealthUI = HealthUI(r, out d.canvas, out d.DaiMengHealth);
        d.obj_effAll = Sub("eff", r);
        foreach (string n in new[] { "attack", "taozou", "die" }) Sub(n, d.obj_effAll.transform).SetActive(false);
        d.attbox = Trig("attbox", r, new Vector3(1, 0.5f, 0), new Vector3(1.2f, 1, 1), typeof(EnemyAttack));
        d.attbox.SetActive(false);
        d.selfattbox = Touch("selfattbox", r);
        d.caitaBox = Head(r).GetComponent<BearStampedeAttack>();
        FarEye(r);
        Eye(r, 1.6f);
        d.bq_eff = Emotes(r);
        return Wake(d);
    }

    /// <summary>Mogu (蘑菇): shoots poison bubbles at the bear it sees.</summary>
    public static Enemy_Mogu Mogu(Vector3 pos)
    {
        Enemy_Mogu m = Body<Enemy_Mogu>(pos, out GameObject model, "run01/0.5", "idle01", "faxian01", "attack01/1.3", "die01", "hit01");
        Transform r = m.transform;
        m.Mogu_Modle = model;
        m._mRender = Look(model);
        m.MoGuHealthUI = HealthUI(r, out m.canvas, out m.MoGuHealth);
        m.attbox = Touch("attbox", r);
        m.caitaBox = Head(r);
        m.enemyEye = Eye(r, 4.5f);
        m.attEffObj = Eff("attEff", r);
        m.dieEffObj = Eff("dieEff", r);
        return Wake(m);
    }

    /// <summary>The tutorial mushroom of level 0: a copy of Mogu.</summary>
    public static EnemyExample MoguExample(Vector3 pos)
    {
        EnemyExample m = Body<EnemyExample>(pos, out GameObject model, "run01/0.5", "idle01", "faxian01", "attack01/1.3", "die01", "hit01");
        Transform r = m.transform;
        m.Mogu_Modle = model;
        m.MoGuHealthUI = HealthUI(r, out m.canvas, out m.MoGuHealth);
        m.caitaBox = Head(r);
        Eye(r, 4.5f);
        m.dieEffObj = Eff("dieEff", r);
        return Wake(m);
    }

    /// <summary>CiWei (刺猬): charges at the bear; effects 0 charge, 1 death, 2 dust.</summary>
    public static Enemy_CiWei CiWei(Vector3 pos)
    {
        Enemy_CiWei c = Body<Enemy_CiWei>(pos, out GameObject model, "run01", "run02", "idle01", "faxian01", "attack01", "die01");
        Transform r = c.transform;
        c.CiWei_Modle = model;
        c._mRender = Look(model);
        c.CiWeiHealthUI = HealthUI(r, out c.canvas, out c.ciWeiHealth);
        c.attbox = Touch("attbox", r);
        c.caiTaBox = Head(r);
        Eye(r, 5);
        c.EffObj = new[] { Eff("xuli", r), Eff("die", r), Eff("run", r) };
        return Wake(c);
    }

    /// <summary>Rabbit (兔子): melee; attack box on at frame 10 of 19.</summary>
    public static Enemy_Rabbit Rabbit(Vector3 pos)
    {
        Enemy_Rabbit b = Body<Enemy_Rabbit>(pos, out GameObject model, "run/0.633", "idle", "attack/0.633", "die", "faxian");
        Transform r = b.transform;
        b.Rabbit_Modle = model;
        b._mRender = Look(model);
        b.RabbitHealthUI = HealthUI(r, out b.canvas, out b.RabbitHealth);
        b.attbox = Trig("attbox", r, new Vector3(1, 0.5f, 0), new Vector3(1.2f, 1, 1), typeof(EnemyAttack));
        b.attbox.SetActive(false);
        b.selfattbox = Touch("selfattbox", r);
        b.caitaBox = Head(r).GetComponent<BearStampedeAttack>();
        FarEye(r);
        Eye(r, 1.6f);
        b.bq_eff = Emotes(r);
        b.attEff = Eff("attEff", r);
        return Wake(b);
    }

    /// <summary>Pig (猪): charges; effects 0 idle, 1 notice, 2 attack.</summary>
    public static Enemy_Pig Pig(Vector3 pos)
    {
        Enemy_Pig p = Body<Enemy_Pig>(pos, out GameObject model, "idle", "run", "attack", "faxian", "die");
        Transform r = p.transform;
        p.EnemyUI = HealthUI(r, out Canvas canvas, out p.health);
        p.pigHead = Head(r).GetComponent<BearStampedeAttack>();
        p.pigEye = Eye(r, 5);
        p.attBox = Touch("attBox", r).GetComponent<EnemyAttack>();
        Transform eff = Sub("eff", r).transform;
        p.pigEff = new[] { Eff("idle", eff), Eff("faxian", eff), Eff("attack", eff) };
        p.bq_eff = Emotes(r);
        return Wake(p);
    }

    /// <summary>IceDragon (冰龙): hovers and throws ice bombs; its attack clip calls IceDragonAttackEvent.</summary>
    public static Enemy_IceDragon IceDragon(Vector3 pos)
    {
        Enemy_IceDragon d = Body<Enemy_IceDragon>(pos, out GameObject model, "idle", "run", "faxian", "attack", "die");
        AnimationClip attack = model.GetComponent<Animation>().GetClip("attack");
        attack.AddEvent(new AnimationEvent { time = 0.3f, functionName = "AttackEff" });
        attack.AddEvent(new AnimationEvent { time = 0.6f, functionName = "AttackBullet" });
        model.AddComponent<IceDragonAttackEvent>();
        Transform r = d.transform;
        d.EnemyUI = HealthUI(r, out Canvas canvas, out d.health);
        d.iceDragonHead = Head(r).GetComponent<BearStampedeAttack>();
        d.iceDragonEye = Trig("EnemyTriggerBox", r, new Vector3(3, -0.5f, 0), new Vector3(6, 3, 1)).AddComponent<EnemyTriggerBox>();
        d.attBox = Touch("attBox", r).GetComponent<EnemyAttack>();
        d.bq_eff = Emotes(r);
        d.AttackEff = Eff("AttackEff", r);
        return Wake(d);
    }

    /// <summary>XianRenZhang (仙人掌): turns round when the bear comes near and strikes.</summary>
    public static Enemy_XianRenZhang XianRenZhang(Vector3 pos)
    {
        GameObject root = Inactive("Enemy_XianRenZhang");
        root.tag = "Enemy";
        root.transform.position = pos;
        BoxCollider range = root.AddComponent<BoxCollider>();
        range.isTrigger = true;
        range.center = new Vector3(0, 0.5f, 0);
        range.size = new Vector3(4, 2, 1);
        Enemy_XianRenZhang x = root.AddComponent<Enemy_XianRenZhang>();
        x.xianRenZhang_modle = Sub("Modle", root.transform);
        Anim(x.xianRenZhang_modle, "fuhuo", "attack", "idle", "hit", "huifu", "die");
        x.attbox = Trig("attbox", root.transform, new Vector3(0, 0.5f, 0), new Vector3(2.4f, 1.5f, 1), typeof(EnemyAttack));
        x.attbox.SetActive(false);
        return Wake(x);
    }

    /// <summary>ET: flies in above the bear, circles on its path, then keeps above the bear.</summary>
    public static Enemy_ET ET()
    {
        GameObject root = Inactive("Enemy_ET");
        Enemy_ET et = root.AddComponent<Enemy_ET>();
        DOTweenPath path = Sub("UFO", root.transform).AddComponent<DOTweenPath>();
        path.autoPlay = false;
        path.isLocal = true;
        path.duration = 2;
        path.wps.AddRange(new[] { new Vector3(-3, 0, 0), new Vector3(3, 0, 0), Vector3.zero });
        return Wake(et);
    }

    /// <summary>The enemy bullets of the level's bullet pool: the poison bubble (with its burst clip) and the ice bomb.</summary>
    static GameObject[] EnemyBullets()
    {
        GameObject du = Asset(BulletType.bullet_enemy_0_duqidan_Pre.ToString(), typeof(SphereCollider), typeof(Bullet_enemy_duqidan));
        Animation a = Anim(du, "baozha01/0.867");
        a.playAutomatically = false;
        du.GetComponent<Bullet_enemy_duqidan>().bullet_animation = a;
        GameObject ice = Asset(BulletType.bullet_iceBomb_Pre.ToString(), typeof(SphereCollider), typeof(Bullet_enemy_iceBomb));
        du.GetComponent<Bullet_enemy_duqidan>().speed = 2.2f;
        foreach (GameObject g in new[] { du, ice }) g.GetComponent<SphereCollider>().radius = 0.3f;
        return new[] { du, ice };
    }
}
