/*
 * Hurts the player on trigger contact and lets a left click bounce the parent's Rigidbody.
 * OnTriggerEnter passes the DataOrgan attack value and a push direction to the player's UnAttack.
 * updataRay runs each frame; on a mouse press it raycasts through the cursor, and if any hit is
 * the parent it sets the Rigidbody velocity to a random sideways value and 4 upward.
 */
using UnityEngine;

public class Organ_DaiCiGunLun_rigidbody : OrganBase
{
		private Rigidbody rb;
		private bool hasRigidbody;
		public float power = 10;

		#region implemented abstract members of OrganBase
	
		public override void Init ()
		{
				base.Init ();
				this.ID = 4 * 0 + 3;
				transform.parent.GetChild (0).GetComponent<Renderer> ().material.mainTexture = this.LoadTexture (GameBean.guanID, this.ID, 0);
		}
		#endregion
	
	
		// Use this for initialization
		void Start ()
		{

				hasRigidbody = true;
				rb = transform.parent.GetComponent<Rigidbody> ();
				if (rb == null) {
						hasRigidbody = false;
				}

		}
	
		// Update is called once per frame
		void Update ()
		{
				updataRay ();
		}
	
		public void OnTriggerEnter (Collider other)
		{
				if (other.tag == MyData.Tag.Player.ToString ()) {
						BattlePlayer player = other.GetComponent<BattlePlayer> ();		
						// Direction is -1 when the player is to the right of this object (player x
						// 5, this x 2) and 1 otherwise, including equal x.
						player.UnAttack (DataOrgan.Instant.getAtk (0), player.transform.position.x > transform.position.x ? -1 : 1);
				}
		}
	
	
		public void updataRay ()
		{
				if (!rb) {
						return;
				}
				if (Input.GetMouseButtonDown (0)) {
			
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						RaycastHit[] hits = Physics.RaycastAll (ray);
						for (int i = 0; i < hits.Length; i++) {
								GameObject obj = hits [i].collider.gameObject;			
				
				
								if (obj.Equals (transform.parent.gameObject)) {
						
										rb.velocity = new Vector3 (Random.Range (-1.0f, 1.0f), 4.0f, 0.0f);
				
										break;
								}
						}
				}
		}
}
