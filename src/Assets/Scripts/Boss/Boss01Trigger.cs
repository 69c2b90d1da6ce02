using UnityEngine;

public class Boss01Trigger : MonoBehaviour {
    public Boss01 boss;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag==MyData.Tag.PlayerAttack.ToString())
        {
            boss.UnderAttack(StageManager.Instance.GetPlayer().getAtk());
        }
    }
}
