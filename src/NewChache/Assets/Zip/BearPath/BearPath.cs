/*
 * Turns a path object's child transforms into a list of world-space points that a player gets when
 * walking into its trigger. The points are collected in child order on Awake and again on each
 * player entry, so moved children are picked up. While the list exists, the path is drawn as red
 * debug lines every frame. On entry the path is handed to the player's BattlePlayer and flagged as
 * on-path. On exit the flag is cleared through the StickBear's player.
 */
using UnityEngine;
using DG.Tweening;

public class BearPath : MonoBehaviour
{
    private Vector3[] v3_path;//路径坐标
    public float time;
    public PathType type;

    // Use this for initialization
    public void Awake()
    {
        init();
    }

    // Update is called once per frame
    public void Update()
    {

        if (v3_path != null)
        {
            // Joins each point to the next, so n points give n - 1 red lines, seen only in the
            // Scene view or with gizmos on.
            for (int i = 0; i < v3_path.Length - 1; i++)
                Debug.DrawLine(v3_path[i], v3_path[i + 1], Color.red);
        }
    }

    private void init()
    {
        int pointCount = transform.childCount;//创建v3_path数组
        // With no children, an error is logged and the previous array, which is null the first
        // time, is kept.
        if (pointCount == 0)
        {
            Debug.LogError("name=>"+ gameObject.name+ " 路径点没有设置");
            return;
        }
        v3_path = new Vector3[pointCount];
        for (int i = 0; i < pointCount; i++)
        {
            v3_path[i] = transform.GetChild(i).position;
        }
    }

    /// <summary>
    /// Returns the array itself rather than a copy, so changes made by the caller show up here
    /// until the next init.
    /// </summary>
    public Vector3[] getPaht()
    {
        return v3_path;
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer battlePlayer = other.GetComponent<BattlePlayer>();
            if (battlePlayer != null)
            {
                // Collects the points again before handing the path over.
                init();
                battlePlayer.OnBearPath(this);
                battlePlayer.setInThePath(true);
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            // Also searches inactive children, because the exit path reaches the player through
            // StickBear rather than a BattlePlayer on the collider.
            StickBear stickBear = other.GetComponentInChildren<StickBear>(true);
            if (stickBear != null)
            {
                stickBear.battlePlayer.setInThePath(false);
            }
        }
    }
}
