/*
 * Moves chosen scene objects and their direct children onto the "Highlight" layer, turns on the
 * gray overlay from CameraMotion, and later puts the layers back. Each highlight call wraps the
 * object in a nested helper that records the original layers when it is built and then switches
 * them. The helpers stay in a list until setObjLayerReset restores each one, empties the list and
 * hides the overlay. Objects are passed in directly or picked by an id from 0 to 7 that maps to
 * one of eight inspector fields. The singleton is set in Awake, and the getter falls back to a
 * scene search.
 */
using System.Collections.Generic;
using UnityEngine;

//控制高亮工具
public class HighLightControl : MonoBehaviour {
    private static HighLightControl _instance;
    private GameObject HL_obj = null;
    private int save_layer = 0;
    private bool isLight = false;
    public GameObject obj_0_maoxian;
    public GameObject obj_1_map0;
    public GameObject obj_2_xunLianChang;
    public GameObject obj_3_duanZaoShi;
    public GameObject obj_4_baoWuKu;
    public GameObject obj_5_map1;
    public GameObject obj_6_map2;
    public GameObject obj_7_TiaoZhanMap0;
    /// <summary>
    /// Holds one helper per highlight call since the last reset, so the same object may appear more
    /// than once.
    /// </summary>
    private List<Obj_highLight> obj_list = new List<Obj_highLight>();
    public static HighLightControl Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<HighLightControl>();
            }
            return _instance;
        }
    }
    public void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// 给指定物体增加高亮显示
    /// </summary>
    /// <param name="obj">哪个物体</param> 
    /// <param name="id">哪个物体</param> 
    public void setObjHighLight(GameObject obj,int id)
    {
        isLight = true;
        Obj_highLight obj_high = new Obj_highLight(obj, id);
        obj_list.Add(obj_high);
        obj_high.setHighLight();
        CameraMotion._instance.obj_grayImage.SetActive(true);
    }

    /// <summary>
    /// 初始化层数设定
    /// </summary>
    public void setObjLayerReset()
    {
        isLight = false;
        // Restores in reverse order. If an object was highlighted twice, the second helper saved
        // the Highlight layer as its "original". Undoing that helper first and the first helper
        // last leaves the real original layers in place.
        for (int i = obj_list.Count - 1; i >= 0; i--)
        {
            obj_list[i].reset();
        }
        obj_list.Clear();
        CameraMotion._instance.obj_grayImage.SetActive(false);
    }

    
    public bool isHighLight()
    {
        return isLight;
    }

    /// <summary>
    /// 给指定物体增加高亮显示
    /// </summary>
    /// <param name="id">哪个物体</param>
    public void setObjHighLight(int id)
    {
        // Ids outside 0–7 get null from getObj.
        setObjHighLight(getObj(id), id);
    }

    private GameObject getObj(int id)
    {
        switch (id)
        {
            case 0:
                return obj_0_maoxian;
            case 1:
                return obj_1_map0;
            case 2:
                return obj_2_xunLianChang;
            case 3:
                return obj_3_duanZaoShi;
            case 4:
                return obj_4_baoWuKu;
            case 5:
                return obj_5_map1;
            case 6:
                return obj_6_map2;
            case 7:
                return obj_7_TiaoZhanMap0;
        }
        return null;
    }

    /// <summary>
    /// Maps the object's screen position into an 854×480 reference space. For example, on a
    /// 1708×960 screen a point at (854, 480) becomes (427, 240). Z is dropped to 0.
    /// </summary>
    public Vector3 getHighLightObjPos(int id)
    {
        Vector3 vect = CameraMotion._instance.camera.WorldToScreenPoint(getObj(id).transform.position);
        float widthRatio = 854 * 1f / Screen.width;
        float heightRatio = 480 * 1f / Screen.height;
        return new Vector3(vect.x * widthRatio, vect.y * heightRatio, 0);
    }

    /*高亮控制器*/
    private class Obj_highLight
    {
        private GameObject h_obj;   //要改变的对象
        private int id;     //哪个对象
        private int layer;  //保存高亮对象的原始图层
        /// <summary>
        /// Filled in child index order, so childLayer[i] matches GetChild(i) in reset. This only
        /// holds while the child count and order stay the same between construction and reset.
        /// </summary>
        private List<int> childLayer;    //保存高亮物体的子物体原始图层

        private Color c;    //保存角标的初始颜色值
        private int HLayer = LayerMask.NameToLayer("Highlight");     //高亮图层

        public Obj_highLight(GameObject obj, int id)
        {
            this.id = id;
            h_obj = obj;
            layer = obj.layer;
            childLayer = new List<int>();

            foreach (Transform tran in obj.transform)
            {
                childLayer.Add(tran.gameObject.layer);
            }//获取所有子物体的原始图层

            // Only for id 2, the constructor itself sets the alpha of the first child's second
            // material to 0 and keeps the old color in c. reset puts that color back.
            if (id == 2)
            {
                GameObject border = obj.transform.GetChild(0).gameObject;
                Debug.Log("changeMaterials name=" + border.name);
                c = border.GetComponent<MeshRenderer>().materials[1].color;
                Color color = new Color(c.r, c.g, c.b, 0);
                border.GetComponent<MeshRenderer>().materials[1].color = color;
            }
        }

        /// <summary>
        /// 设置高亮
        /// </summary>
        public void setHighLight()
        {
            // Only the object and its direct children are moved; grandchildren keep their layers.
            h_obj.layer = HLayer;
            foreach (Transform t in h_obj.transform)
            {
                t.gameObject.layer = HLayer;
            }
        }

        public void reset()
        {
            h_obj.layer = layer;
            for (int i = 0; i < h_obj.transform.childCount; i++)
            {
                h_obj.transform.GetChild(i).gameObject.layer = childLayer[i];
            }

            if (id == 2)
            {
                GameObject border = h_obj.transform.GetChild(0).gameObject;
                border.GetComponent<MeshRenderer>().materials[1].color = c;
            }
        }
    }
}
