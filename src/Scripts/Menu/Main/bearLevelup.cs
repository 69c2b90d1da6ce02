/*
 * Every second, places the bear at a random point on a half circle of radius R around this
 * object's start position, at a random height. It turns the bear by an angle from
 * UtilityManager.getAngle between the bear and that center, then cross-fades to a random clip. The
 * child at index 1 or 2 is shown depending on the clip.
 */
using UnityEngine;

public class bearLevelup : MonoBehaviour
{

    public new Animation animation;
    public float R = 5;
    private string[] st_action = { "dimianlaju", "dimianlangtou", "konglaju", "konglangtou" };
    private float time = 0;

    private Vector3 save_pos;
    public Transform bear;
    private GameObject obj_juZi, obj_langTou;

    void Start()
    {
        save_pos = transform.position;
        obj_juZi = bear.GetChild(1).gameObject;
        obj_langTou = bear.GetChild(2).gameObject;
        // Starting at 1 makes the first Update pass the time check at once.
        time = 1;
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time > 1)
        {
            time = 0;
            // The int overload returns 180–359; below, Random.Range(0,5) gives a whole-number
            // height of 0–4.
            float ang = Random.Range(180, 360);
            float x = UtilityManager.getX_(ang, R);
            float z = UtilityManager.getY_(ang, R);
            bear.position = save_pos + new Vector3(x,Random.Range(0,5),z);
            float ang_ = UtilityManager.getAngle(bear.position.x, bear.position.z, save_pos.x, save_pos.z);
            bear.rotation = Quaternion.Euler(0, 360 - ang_, 0);

            int index = Random.Range(0, st_action.Length);
            animation.CrossFade(st_action[index]);
            setShowGongJu(index);  
        }
    }

    private void setShowGongJu(int index)
    {
        // Clips 0 and 2 show child 1; clips 1 and 3 show child 2.
        if(index == 0 || index == 2)
        {
            obj_juZi.SetActive(true);
            obj_langTou.SetActive(false);
        }else
        {
            obj_juZi.SetActive(false);
            obj_langTou.SetActive(true);
        }
    }
}
