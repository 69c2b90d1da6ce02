using UnityEngine;

/// <summary>
/// Scrolls the main texture offset of the material at index by xspeed and yspeed per second. index
/// must be within the renderer's material count.
/// </summary>
public class UVScroll : MonoBehaviour {
	public float xspeed;
	public float yspeed;
	private Vector2 v2;
	private Renderer renderer;
    public int index = 1 ;
	// Use this for initialization
	void Start () {
		v2 = Vector2.zero;
        renderer = transform.GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		v2.x+=Time.deltaTime*xspeed;
		v2.y+=Time.deltaTime*yspeed;

        renderer.materials[index].mainTextureOffset = v2;
	}
}
