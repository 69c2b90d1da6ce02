/*
 * Keeps a scene-wide registry of story objects, reached through the static instance. The create
 * methods clone an inspector prefab chosen by name, parent it under this transform, stamp a name
 * and id, activate it and register it. getObj then finds entries by that name and id pair. A
 * separate follow object is held and returned only when its name matches.
 */
using UnityEngine;
using System.Collections.Generic;


public class StoryObjManager : MonoBehaviour
{
    [HideInInspector]
    public List<StoryObjBase> objList;
    public static StoryObjManager instance;

    private GameObject obj_follow;

    public GameObject[] obj;

    private string[] objName = { "story_boss", "story_gonggong","story_alien","story_box"};

    public void Awake()
    {
        // The last Awake to run sets this field, and callers reach the manager only through it, so
        // it must run before they look anything up.
        instance = this;
        if (objList == null)
        {
            objList = new List<StoryObjBase>();
        }
        objList.Clear();
    }

    public void setFollowObject(GameObject obj)
    {
        obj_follow = obj;
    }
    public GameObject getFollowObj(string objName)
    {
        if (obj_follow != null && obj_follow.name.Equals(objName))
        {
            return obj_follow;
        }
        return null;
    }

    /// <summary>
    /// The position given here is absolute world space. creat4Obj instead offsets from another
    /// object: dObj at (1,0,2) with offy 3 gives (1,3,2).
    /// </summary>
    public void creatObj(string name, int id, float x, float y, float z)
    {
        GameObject obj = Instantiate(getStoryGameObj(name));
        obj.transform.position = new Vector3(x, y, z);
        obj.transform.parent = transform;
        StoryObjBase temp = obj.GetComponent<StoryObjBase>();
        Debug.Log("creatObj name===="+name);
        temp.name = name;
        temp.id = id;
        obj.SetActive(true);
        objList.Add(temp);
    }

    public void creat4Obj(string name, int id, GameObject dObj, float offx = 0, float offy = 0, float offz = 0)
    {
        GameObject obj = Instantiate(getStoryGameObj(name));
        obj.transform.position = dObj.transform.position + new Vector3(offx, offy, offz);
        obj.transform.parent = transform;
        StoryObjBase temp = obj.GetComponent<StoryObjBase>();
        temp.name = name;
        temp.id = id;
        obj.SetActive(true);
        objList.Add(temp);
    }

    /// <summary>
    /// Returns the first registered entry whose name and id both match, or null.
    /// </summary>
    public StoryObjBase getObj(string name, int id)
    {
        foreach (var item in objList)
        {
            if (item.name.Equals(name) && item.id == id)
            {
                return item;
            }
        }
        return null;
    }

    public GameObject getStoryGameObj(string name)
    {
        foreach (var it in obj)
        {
            if (it.name.Equals(name))
            {
                return it;
            }
        }
        return null;
    }

    public void addBattleBear(StoryObjBase bear)
    {
        // Leaves the list unchanged when the same object is already registered, so repeated calls
        // keep a single entry.
        foreach (var item in objList)
        {
            if(item.Equals(bear))
            {
                return;
            }
            
        }
        objList.Add(bear);
    }

    public void removeStoryObj(StoryObjBase sBase)
    {
        foreach (StoryObjBase item in objList)
        {
            if (item.Equals(sBase))
            {
                objList.Remove(sBase);
                // The break is required because the list has just been changed, and continuing the
                // foreach would make its enumerator throw on the next step.
                break;
            }
        }
        
    }

}
