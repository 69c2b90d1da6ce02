/*
 * Starts a DOTweenPath animation from the beginning each time a player with a BattlePlayer enters
 * the trigger, and tells that player about this path. The path is read from the first child in
 * Start. The playing flag is set on entry and cleared only when pathFinish is called from
 * elsewhere. Leaving the trigger clears the player's on-path flag but lets the path play on.
 */
using UnityEngine;
using DG.Tweening;
public class BearPathDoTween : MonoBehaviour {
    private DOTweenPath dPath;
    private bool isPathPlay;

    // Use this for initialization
    void Start () {
        dPath = transform.GetChild(0).GetComponent<DOTweenPath>();
    }
	
	// Update is called once per frame
	void Update () {

    }



    private void PathPlay()
    {
        // Restarts from the beginning, so a new entry while the path is playing rewinds it.
        dPath.DORestart();
        isPathPlay = true;        
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer battlePlayer = other.GetComponent<BattlePlayer>();
            if (battlePlayer != null)
            {
                battlePlayer.OnBearPathDoTween(this);
                battlePlayer.setInThePathDoTween(true);
                PathPlay();
            }
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.tag == MyData.Tag.Player.ToString())
        {
            BattlePlayer battlePlayer = other.GetComponent<BattlePlayer>();
            if (battlePlayer != null)
            {
                battlePlayer.setInThePathDoTween(false);
            }
        }
    }


    /// <summary>
    /// Nothing here calls this. It is the only way to clear the playing flag once it has been set.
    /// </summary>
    public void pathFinish()
    {
        isPathPlay = false;
    }

    public bool getPathPlay()
    {
        return isPathPlay;
    }

    public DOTweenPath getDPath()
    {
        return dPath;
    }


    /// <summary>
    /// Always returns a zero vector.
    /// </summary>
    public Vector3 pathRot()
    {
        return Vector3.zero;
    }

}
