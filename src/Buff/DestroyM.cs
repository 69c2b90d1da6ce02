using UnityEngine;

public class DestroyM : MonoBehaviour
{
    [HideInInspector]
    public float timer = 1f;
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject, timer);
    }
}
