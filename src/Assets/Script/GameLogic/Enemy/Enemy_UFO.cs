using UnityEngine;

/// <summary>
/// Adds no behaviour of its own beyond what EnemyBase provides.
/// </summary>
public class Enemy_UFO : EnemyBase
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
