/*
 * Adds announcement rows under its own transform with the newest on top, destroys the child at
 * index 10 whenever more than ten exist, and fills each row one frame after creating it.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 聚宝盆中奖公告列表 最新的在最上面 最多10条
/// </summary>
public class NoticePlat : MonoBehaviour {

	public static NoticePlat Instance;

	public GameObject item;

	public void Awake () {
		Instance = this;
	}

	public void CreatItem (string time, int count, int id) {
		GameObject obj = Instantiate (item);
		obj.transform.SetParent (transform);
		obj.transform.localScale = Vector3.one;
		obj.transform.SetAsFirstSibling ();
		if (transform.childCount > 10) {
			// After the new row moves to the top, index 10 holds the oldest surplus row.
			Destroy (transform.GetChild (10).gameObject);
		}
		StartCoroutine (init (obj.GetComponent<NoticeItem> (), new NoticeData (time, count, id)));
	}

	//NoticeItem的Start会清空内容 等它执行后再填
	IEnumerator init (NoticeItem noticeItem, NoticeData data) {
		yield return null;
		noticeItem.InitItem (data);
	}
}
