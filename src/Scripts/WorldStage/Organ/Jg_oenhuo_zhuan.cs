using UnityEngine;
using DG.Tweening;

/// <summary>
/// Start and Update are empty, so this component does no per-frame work.
/// </summary>
public class Jg_oenhuo_zhuan : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }
}
