/*
 * Boss core that loses 1 HP per Dan43 hit and 2 per Dan22 hit, flashing black for 0.1 s each time,
 * and turns red with its collider off at zero. Each frame it checks its own HP and those of gp, nl
 * and oxk. When all are zero or below, it sets the player's victory flag and drops the parent body
 * with half gravity, once through kk.
 */
using UnityEngine;
using System.Collections;

public class Victory : MonoBehaviour {
	public int HP;
	public GunPlane gp;
	public NamLo nl;
	public OngXaKhoi oxk;
	private bool kk;
	private PlayerControll pc;
	
	void Start () {
		pc = FindObjectOfType (typeof(PlayerControll)) as PlayerControll;
	}
	
	void Update () {
		if (HP <= 0 && gp.HP <= 0 && oxk.HP <= 0 && nl.HP <= 0 && kk == false) {
			pc.victory = true;
			GetComponentInParent<Rigidbody2D> ().gravityScale = 0.5f;
			kk = true;
		}
	}
	void OnTriggerEnter2D(Collider2D coli){
		if (coli.gameObject.CompareTag ("Dan43")) {
			HP--;
		} else if (coli.gameObject.CompareTag ("Dan22")) {
			HP -= 2;
		}
		StartCoroutine (TrungDan ());
	}

	IEnumerator TrungDan(){
		GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 1f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		if (HP <= 0) {
			GetComponent<PolygonCollider2D> ().enabled = false;
			GetComponent<SpriteRenderer> ().color = new Color (1f, 0f, 0f, 1f);
		}
	}
}
