/*
 * Holds the spear's fall and restore durations and records its starting world position in Start.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 下落的长矛
/// </summary>
public class Jg_Spear : MonoBehaviour {

    Vector3 startPosition;
    [Header("下落时间")]
    public float downTime=1;
    [Header("还原时间")]
    public float reduTime=4;


    void Start ()
    {
        startPosition = transform.position;
	}
	
	
	void Update ()
    {
		
	}

    void Down()
    {
        
    }
}
