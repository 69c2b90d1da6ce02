/*
 * Declares two private fields and defines no behavior.
 */
using UnityEngine;

public class BlackHole : MonoBehaviour {
	private GameObject moGu;		//魔菇prefab
	private float time;				//特效时间
}
