/*
 * Enemy that shoots at the player every 3 to 6 seconds while its HP is above zero and loses 1 HP
 * to a Dan43 hit or 2 to a Dan22 hit. Each hit flashes it black for 0.1 s. Crossing 20, 10 and 0
 * spawns Vun1, Vun2 and Vun3; at 10 it also swaps to the SapChet sprite, and at 0 it turns red and
 * disables its collider.
 */
using UnityEngine;
using System.Collections;

public class OngXaKhoi : MonoBehaviour {

	public Sprite SapChet;
	public int HP;
	public GameObject Vun1, Vun2, Vun3;
	public GameObject glo;
	private GameObject player;

	void Start(){
		player = GameObject.FindGameObjectWithTag ("Player");
		StartCoroutine (fire ());
	}

	void Update(){
		
	}

	IEnumerator fire(){
		yield return new WaitForSeconds (Random.Range (3f, 6f));
		// Rescheduling happens only inside this check, so the loop ends at the first wait that
		// finds HP at zero or below.
		if (HP > 0) {
			GameObject g = (GameObject)Instantiate (glo, transform.GetChild (0).position, Quaternion.identity);
			// Speed is half the offset from this object to the player, so a player 8 units away
			// gets a shot at speed 4.
			g.GetComponent<Rigidbody2D> ().velocity = (player.transform.position - transform.position) / 2;
			StartCoroutine (fire ());
		}
	}

	void OnTriggerEnter2D(Collider2D coli){
		// Any trigger starts the flash, but only the two bullet tags change HP.
		int truoc = HP;
		if (coli.gameObject.CompareTag ("Dan43")) {
			HP--;
		} else if (coli.gameObject.CompareTag ("Dan22")) {
			HP -= 2;
		}
		// Each stage comes once, on the hit that takes HP from above it to it or below, as for 10
		// and 0 below.
		if (truoc > 20 && HP <= 20) { 
			Instantiate (Vun1, transform.position, Quaternion.identity);
		}
		StartCoroutine (TrungDan (truoc));
	}

	IEnumerator TrungDan(int truoc){
		// HP is read before the wait, so the thresholds test what this hit left, not later hits.
		int sau = HP;
		GetComponent<SpriteRenderer> ().color = new Color (0f, 0f, 0f, 1f);
		yield return new WaitForSeconds (0.1f);
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
		if (truoc > 10 && sau <= 10) { 
			Instantiate (Vun2, transform.position, Quaternion.identity);
			GetComponent<SpriteRenderer> ().sprite = SapChet;
		}
		if (truoc > 0 && sau <= 0) {
			Instantiate (Vun3, transform.position, Quaternion.identity);
			GetComponent<SpriteRenderer> ().color = new Color (1f, 0f, 0f, 1f);
			GetComponent<PolygonCollider2D> ().enabled = false;
		}
	}
}
