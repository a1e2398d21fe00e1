/*
 * Runs an enemy that faces the player, plays a firing animation on a four-second cycle while on
 * screen, and chases the player once contact ends. A hit plays a death animation chosen by the tag
 * of whatever triggers it. Update steers and walks, and FixedUpdate sets speed and gravity from
 * probe children. The visibility callbacks restart the HitAndRun loop, and the isDie flag stands
 * for both death and being off screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BanPhao2 : MonoBehaviour {
	private GameObject player;
	private Animator anim;
	private bool stop;
	private bool vacham;
	private bool isNear;
	private bool isDie;
	private float speed;
	private bool cham;
	private bool dichuyen = true;
	public GameObject Dan;
	public GameObject point;
	public GameObject point2;
	private bool wait = true;
	private HandleSound hd;
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		anim = GetComponent<Animator> ();
		hd = FindObjectOfType (typeof(HandleSound)) as HandleSound;
	}
	void Update () {
		// When the player is to the right, the enemy turns a half turn about y, so the local-left
		// Translate below heads toward the player; equal x keeps the current facing.
		if (player.transform.position.x > transform.position.x) {
			transform.rotation = new Quaternion (0, 180f, 0, 0);
		} else if (player.transform.position.x < transform.position.x) {
			transform.rotation = Quaternion.identity;
		}	
		// dichuyen starts true, so no chasing happens until the player has left the trigger and w
		// has cleared the flag a second later.
		if (!dichuyen) {
			if (Mathf.Abs (player.transform.position.x - transform.position.x) > 0.5f && !isDie) {
				// At speed 2.5 and a 0.02 s frame this moves 0.05 units; walking halts within 0.5
				// units of the player horizontally, or when FixedUpdate has set speed to 0.
				transform.Translate (Vector3.left * speed * Time.deltaTime);
				anim.Play ("DiRonRen");
			}
		}
	}
	void FixedUpdate(){
		// Both casts have zero length, so each finds only a layer-13 collider at its probe child's
		// own position: child 2 stops walking, and child 1 turns gravity off by making the body
		// kinematic.
		if (Physics2D.Raycast (transform.GetChild (2).gameObject.transform.position, Vector2.left, 0, 1 << 13).collider != null) {
			speed = 0;
		} else {
			speed = 2.5f;
		}	
		if (Physics2D.Raycast (transform.GetChild (1).gameObject.transform.position, Vector2.down, 0, 1 << 13).collider != null) {
			GetComponent<Rigidbody2D> ().isKinematic = true;
		} else {
			GetComponent<Rigidbody2D> ().isKinematic = false;
		}
	}
	/// <summary>
	/// Becoming visible starts the loop afresh, in place of one still waiting; becoming invisible
	/// sets isDie, which ends the loop on its next pass.
	/// </summary>
	void OnBecameVisible(){
		isDie = false;
		StopCoroutine ("HitAndRun");
		StartCoroutine ("HitAndRun");
	}
	void OnBecameInvisible(){
		isDie = true;
	}
	IEnumerator HitAndRun(){
		if (wait) {
			// The random 0 to 3 s delay runs only on the first pass, since wait stays false
			// afterward, so several copies start firing at staggered times.
			yield return new WaitForSeconds (Random.Range (0, 3f));
			wait = false;
		}
		if (!isDie) {
			anim.Play ("BanPhao");
			yield return new WaitForSeconds (4f);
			// Each pass starts a fresh HitAndRun instead of looping, which lets the name-based
			// StopCoroutine in OnBecameVisible end the chain.
			StartCoroutine ("HitAndRun");
		}
	}
	IEnumerator NhapNhay () {
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 0.5F);
		yield return new WaitForSeconds (0.3f);
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 1F);
		yield return new WaitForSeconds (0.3f);
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 0.5F);
		yield return new WaitForSeconds (0.3f);
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 1F);
		yield return new WaitForSeconds (0.3f);
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 0.5F);
		Destroy (gameObject);
	}
	void Fire(){
		GameObject pew = (GameObject) Instantiate (Dan, point.transform.position, Quaternion.identity);
		// Velocity is the offset from point2 to point, scaled by 5: with point one unit left of
		// point2, the shot moves left at 5 units per second, and z is dropped on conversion to
		// Vector2.
		pew.GetComponent<Rigidbody2D>().velocity = (point.transform.position - point2.transform.position) * 5;
	}
	void OnTriggerStay2D(Collider2D coli){
		if (coli.gameObject.tag == "ground") {
			GetComponent<Rigidbody2D> ().isKinematic = true;
		}
	}
	void OnTriggerEnter2D(Collider2D coli){
		if (coli.gameObject.tag == "Player" && !isDie) {
			StartCoroutine ("ChoChem");
		} else if (coli.gameObject.tag == "Dan" || coli.gameObject.tag == "Dan43") {
			isDie = true;
			Destroy (coli.gameObject);
			anim.Play ("Chet1");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllEnemy (SoundEnemy.Die);
			}
		} else if (coli.gameObject.tag == "DaoPlayer") {
			isDie = true;
			anim.Play ("ChetDao");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllEnemy (SoundEnemy.Die2);
			}
		} else if (coli.gameObject.tag == "lux" || coli.gameObject.tag == "Dan22") {
			isDie = true;
			anim.Play ("ChetBoom");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllPlayer (SoundPlayer.DapChao);
				hd.ControllEnemy (SoundEnemy.Die1);
			}
		}
	}
	void OnTriggerExit2D (Collider2D coli) {
		if (coli.gameObject.tag == "Player") {
			StartCoroutine ("w");
		}
		else if (coli.gameObject.tag == "ground") {
		}
	}
	IEnumerator w(){
		yield return new WaitForSeconds (1);
		dichuyen = false;
	}
	IEnumerator ChoChem(){
		anim.Play ("DungNhin");
		yield return new WaitForSeconds (0.2f);
		if (!isDie) {
			anim.Play ("ChemDao");
		}
	}
}
