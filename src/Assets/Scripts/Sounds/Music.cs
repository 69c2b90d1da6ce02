/*
 * Plays background music and one-shot sound effects from one scene object that other code reaches
 * through the static Instance(). Awake stores the component in a static field. Start loads bg_menu
 * into MusicSource as a looping clip but never calls Play. playMusic and playSound turn a string
 * key into one of the serialized AudioClip fields through a switch. Each returns early when its
 * GameBean flag (yinyue for music, yinxiao for sounds) is 0. Music plays on MusicSource, sound
 * effects go to the SoundRes pool in ss, and playSoundDelay defers playSound through a coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Music : MonoBehaviour
{

    /// <summary>
    /// Holds the Music whose Awake ran last, since a later Awake overwrites it; Instance() returns
    /// null until some Awake has run.
    /// </summary>
    private static Music instance;
    /// <summary>
    /// Set at the top of playMusic before the mute check, so it holds the last requested key even
    /// when GameBean.yinyue is 0 and nothing played; being static, it outlives this component.
    /// </summary>
    public static string musicID;
    /// <summary>
    /// Background tracks, which playMusic selects by a key string equal to the field name, e.g.
    /// "bg_boss" assigns bg_boss.
    /// </summary>
    public AudioClip bg_cg;
    public AudioClip bg_menu;     
    public AudioClip bg_yulin;
    public AudioClip bg_lvl2;
    public AudioClip bg_lvl3;
    public AudioClip bg_boss;

    /// <summary>
    /// The clips from here down to sg_game_paotongfashe are selected in playSound by a key string
    /// equal to the field name, so a new clip needs both a field and a matching case there.
    /// </summary>
    public AudioClip sg_gamewin;
    public AudioClip sg_gamelose;
    public AudioClip sg_openbox;
    public AudioClip sg_get;
    public AudioClip sg_bear1;
    public AudioClip sg_bear2;
    public AudioClip sg_bear3;
    public AudioClip sg_up;
    public AudioClip sg_wq;
    public AudioClip sg_wq1;
    public AudioClip sg_wq2;
    public AudioClip sg_blood;
    public AudioClip sg_click;
    public AudioClip sg_gold;
    public AudioClip sg_hurt;
    public AudioClip sg_tanchuang;
    public AudioClip sg_ui;
    public AudioClip sg_fish_s;
    public AudioClip sg_fish_f;
    public AudioClip sg_fish_up;
    public AudioClip sg_fish_th;
    public AudioClip sg_dia;
    public AudioClip sg_bs_no;
    public AudioClip sg_bs_ok;
    public AudioClip sg_bs_eat;
    public AudioClip sg_enemy_die;
    public AudioClip s_share;

    public AudioClip bear1;
    public AudioClip bear2;
    public AudioClip bear3;
    public AudioClip bear4;
    public AudioClip bear5;
    public AudioClip bear6;
    public AudioClip bear7;


    public AudioClip sg_bearup;
    public AudioClip sg_getitemscroll;                  //获得物品
    public AudioClip sg_item0;
    public AudioClip sg_item1;                          //key,box              
    public AudioClip sg_gameui_winshowtext;             //光晕
    public AudioClip sg_menu_powerfly;
    public AudioClip sg_game_newlife;                   //复活咒
    public AudioClip sg_menu_joingame;                  //开始游戏
    public AudioClip sg_game_bearstart;                 //小能进入游戏
    public AudioClip sg_ui_newweapon;                   //获得新武器
    public AudioClip sg_game_paqiang;                   //挖墙
    public AudioClip sg_menu_chuzhan;                   //主菜单切场景
    public AudioClip sg_game_caiguai;//踩怪的声音
    public AudioClip sg_game_paotongfashe;//BOSS的炮筒发射

    /// <summary>
    /// The only source for background music; playMusic stops it before swapping the clip, so one
    /// track plays at a time.
    /// </summary>
    public AudioSource MusicSource;//播放背景音乐

    /// <summary>
    /// Receives every sound effect from playSound and every stopSound call, so it must be assigned
    /// before either is used; nothing here looks it up at runtime.
    /// </summary>
    public SoundRes ss;  //播放单次音效别外创建一个音效播放更合理
    /// <summary>
    /// The Inspector value does not last, because Start sets it to 1. It is also the volume passed
    /// to ss for every sound effect, so music and effects share one level.
    /// </summary>
    [Range(0,1)]
    public float musicVolume;

    public void Awake()
    {
        // Awake runs before any Start in the scene, so other components can use Instance() from
        // their own Start.
        instance = this;
    }

    static Dictionary<string, int> ml;

    void Start()
    {
        // Overrides whatever the Inspector held each time Start runs.
        musicVolume = 1;
        // Any exception from the MusicSource setup is logged instead of propagated, so Start still
        // finishes.
        try
        {
            MusicSource.clip = bg_menu;
            MusicSource.volume = musicVolume;
            MusicSource.loop = true;
        }
        catch
        {
            Debug.LogError("音乐初始化错误!");
        }
    }

    /// <summary>
    /// Returns the stored instance and never creates one.
    /// </summary>
    public static Music Instance()
    {
        return instance;
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="name"></param>
    public void playMusic(string name)
    {
        musicID = name;
        // With music muted the source is left untouched, so a track that is already playing keeps
        // playing.
        if (GameBean.yinyue == 0)
        {
            return;
        }
        // Stopping first makes the chosen track restart from its beginning, even when it is the
        // track already playing.
        MusicSource.Stop();
        // A key with no case leaves MusicSource.clip as it was, so the steps below restart the
        // previous track; e.g. playMusic("bg_lvl4") replays whatever clip was last assigned.
        switch (name)
        {
            case "bg_cg":
                MusicSource.clip = bg_cg;
                break;
            case "bg_menu":
                MusicSource.clip = bg_menu;
                break;
            case "bg_yulin":
                MusicSource.clip = bg_yulin;
                break;
            case "bg_lvl2":
                MusicSource.clip = bg_lvl2;
                break;
            case "bg_lvl3":
                MusicSource.clip = bg_lvl3;
                break;
            case "bg_boss":
                MusicSource.clip = bg_boss;
                break;
        }
        // Volume and loop are reapplied on every call, so a changed musicVolume takes effect on
        // the next playMusic.
        MusicSource.volume = musicVolume;
        MusicSource.loop = true;
        MusicSource.Play();
    }

    /// <summary>
    /// Does nothing while music is muted. A later playMusic calls Stop and then Play, so a paused
    /// track restarts from the beginning instead of resuming.
    /// </summary>
    public void PauseMusic()
    {
        if (GameBean.yinyue == 0)
        {
            return;
        }
        MusicSource.Pause();
    }

    public void playSound(string name)
    {
        // Sound effects use their own flag, independent of the music flag checked in playMusic.
        if (GameBean.yinxiao == 0)
        {
            return;
        }
        // Each matching case sends its clip with musicVolume to the first idle source in ss. An
        // unknown key reaches default and plays nothing, without any error.
        switch (name)
        {
            case "sg_gamewin":
                ss.playSound(sg_gamewin, musicVolume);
                break;
            case "sg_gamelose":
                ss.playSound(sg_gamelose, musicVolume);
                break;
            case "sg_openbox":
                ss.playSound(sg_openbox, musicVolume);
                break;
            case "sg_get":
                ss.playSound(sg_get, musicVolume);
                break;
            case "sg_bear1":
                ss.playSound(sg_bear1, musicVolume);
                break;
            case "sg_bear2":
                ss.playSound(sg_bear2, musicVolume);
                break;
            case "sg_bear3":
                ss.playSound(sg_bear3, musicVolume);
                break;
            case "sg_up":
                ss.playSound(sg_up, musicVolume);
                break;
            case "sg_wq":
                ss.playSound(sg_wq, musicVolume);
                break;
            case "sg_wq1":
                ss.playSound(sg_wq1, musicVolume);
                break;
            case "sg_wq2":
                ss.playSound(sg_wq2, musicVolume);
                break;
            case "sg_blood":
                ss.playSound(sg_blood, musicVolume);
                break;
            case "sg_click":
                ss.playSound(sg_click, musicVolume);
                break;
            case "sg_gold":
                ss.playSound(sg_gold, musicVolume);
                break;
            case "sg_hurt":
                ss.playSound(sg_hurt, musicVolume);
                break;
            case "sg_tanchuang":
                ss.playSound(sg_tanchuang, musicVolume);
                break;
            case "sg_ui":
                ss.playSound(sg_ui, musicVolume);
                break;
            case "sg_fish_s":
                ss.playSound(sg_fish_s, musicVolume);
                break;
            case "sg_fish_f":
                ss.playSound(sg_fish_f, musicVolume);
                break;
            case "sg_fish_up":
                ss.playSound(sg_fish_up, musicVolume);
                break;
            case "sg_fish_th":
                ss.playSound(sg_fish_th, musicVolume);
                break;
            case "sg_dia":
                ss.playSound(sg_dia, musicVolume);
                break;
            case "sg_bs_no":
                ss.playSound(sg_bs_no, musicVolume);
                break;
            case "sg_bs_ok":
                ss.playSound(sg_bs_ok, musicVolume);
                break;
            case "sg_bs_eat":
                ss.playSound(sg_bs_eat, musicVolume);
                break;
            case "sg_enemy_die":
                ss.playSound(sg_enemy_die, musicVolume);
                break;
            case "s_share":
                ss.playSound(s_share, musicVolume);
                break;
            case "bear1":
                ss.playSound(bear1, musicVolume);
                break;
            case "bear2":
                ss.playSound(bear2, musicVolume);
                break;
            case "bear3":
                ss.playSound(bear3, musicVolume);
                break;
            case "bear4":
                ss.playSound(bear4, musicVolume);
                break;
            case "bear5":
                ss.playSound(bear5, musicVolume);
                break;
            case "bear6":
                ss.playSound(bear6, musicVolume);
                break;
            case "bear7":
                ss.playSound(bear7, musicVolume);
                break;
            case "sg_bearup":
                ss.playSound(sg_bearup, musicVolume);
                break;
            case "sg_getitemscroll":
                ss.playSound(sg_getitemscroll, musicVolume);
                break;
            case "sg_item0":
                ss.playSound(sg_item0, musicVolume);
                break;
            case "sg_item1":
                ss.playSound(sg_item1, musicVolume);
                break;
            case "sg_gameui_winshowtext":
                ss.playSound(sg_gameui_winshowtext, musicVolume);
                break;
            case "sg_menu_powerfly":
                ss.playSound(sg_menu_powerfly, musicVolume);
                break;
            case "sg_game_newlife":
                ss.playSound(sg_game_newlife, musicVolume);
                break;
            case "sg_menu_joingame":
                ss.playSound(sg_menu_joingame, musicVolume);
                break;
            case "sg_game_bearstart":
                ss.playSound(sg_game_bearstart, musicVolume);
                break;
            case "sg_ui_newweapon":
                ss.playSound(sg_ui_newweapon, musicVolume);
                break;
            case "sg_game_paqiang":
                ss.playSound(sg_game_paqiang, musicVolume);
                break;
            case "sg_menu_chuzhan":
                ss.playSound(sg_menu_chuzhan, musicVolume);
                break;
            case "sg_game_caiguai":
                ss.playSound(sg_game_caiguai, musicVolume);
                break;
            case "sg_game_paotongfashe":
                ss.playSound(sg_game_paotongfashe, musicVolume);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Forwarded to SoundRes, which matches the AudioClip.name of playing sources. So name must be
    /// the clip asset's name, which need not equal the key given to playSound.
    /// </summary>
    public void stopSound(string name)
    {
        ss.stopSound(name);
    }

    /// <summary>
    /// Schedules playSound on this component after delay seconds; the mute flag is checked when the
    /// delay ends, not when the call is scheduled.
    /// </summary>
    public void playSoundDelay(string name, float delay)
    {
        StartCoroutine(waitPlaySound(name, delay));
    }

    /// <summary>
    /// The coroutine ends with this component or when its GameObject is deactivated, and in that
    /// case the sound never plays.
    /// </summary>
    IEnumerator waitPlaySound(string name, float waitTime)
    {
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the sound waits until time
        // runs again.
        yield return new WaitForSeconds(waitTime);
        playSound(name);
    }
}
