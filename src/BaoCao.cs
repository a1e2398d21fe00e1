/*
 * Runs an enemy that waits until the player comes within range, then runs right without stopping
 * until a trigger hit plays its death animation, chosen by tag. Update starts the run and moves
 * the enemy, and FixedUpdate switches gravity off while a probe child touches layer 13.
 */
using UnityEngine;
using System.Collections;

public class BaoCao : MonoBehaviour {
	private GameObject player;
	private Animator anim;
	private bool dichuyen;
	private bool xa = true;
	private bool isDie;
	private HandleSound hd;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		anim = GetComponent<Animator> ();
		hd = FindObjectOfType (typeof(HandleSound)) as HandleSound;
	}
	
	// Update is called once per frame
	void Update () {
		// This only fires once: xa is cleared when the player comes within 7 units to the left,
		// and from then on the enemy keeps running right until it dies.
		if (transform.position.x - player.transform.position.x < 7 && xa) {
			// The test also passes whenever the player is already to the enemy's right, since the
			// difference is then negative, so the run starts at once.
			xa = false;
			dichuyen = true;
		}
		if (dichuyen && !isDie) {
			transform.rotation = new Quaternion (0, 180, 0, 0);
			anim.Play ("ChayBo");
			// The half turn on y makes local left point right in world space, so this moves right
			// at 2.5 units per second, or 0.05 units per 0.02 s frame.
			transform.Translate (Vector3.left * 2.5f * Time.deltaTime);
		}
	}
	void FixedUpdate(){
		// A zero-length cast at child 0 finds a layer-13 collider only at that point, and while it
		// does, the body ignores gravity.
		if (Physics2D.Raycast (transform.GetChild (0).position, Vector2.down, 0, 1 << 13).collider != null) {
			GetComponent<Rigidbody2D> ().isKinematic = true;
		} else {
			GetComponent<Rigidbody2D> ().isKinematic = false;
		}
	}
	void OnTriggerEnter2D(Collider2D coli){
		// Only the plain Dan tag counts here; other bullet tags pass through.
		if (coli.gameObject.tag == "Dan") {
			isDie = true;
			Destroy (coli.gameObject);
			anim.Play ("Chet3");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllEnemy (SoundEnemy.Die);
			}
		} else if (coli.gameObject.tag == "DaoPlayer") {
			isDie = true;
			anim.Play ("ChetDao");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllEnemy (SoundEnemy.Die1);
			}
		} else if (coli.gameObject.tag == "lux") {
			isDie = true;
			anim.Play ("ChetBoom");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllEnemy (SoundEnemy.Die2);
			}
		}
	}
	IEnumerator w(){
		yield return new WaitForSeconds (1);
		dichuyen = false;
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
}
