/*
 * Runs an enemy that does not move itself: it turns toward the player, plays its firing animation
 * on a four-second cycle while on screen, and plays a death animation picked by the tag of
 * whatever triggers it. Turning is suspended while vacham marks contact with the player, and on
 * that contact ChoChem plays a look-then-slash sequence. isDie covers both death and being off
 * screen.
 */
using UnityEngine;
using System.Collections;

public class BanSungDai : MonoBehaviour {
	private GameObject player;
	private Animator anim;
	public GameObject point;
	public GameObject point2;
	public GameObject Dan;
	private bool stop;
	private float speed;
	private bool vacham;
	private bool isDie;
	private HandleSound hd;
	private bool wait = true;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		anim = GetComponent<Animator> ();
		hd = FindObjectOfType (typeof(HandleSound)) as HandleSound;
	}
	void Update () {
		if (!isDie) {
			// The 0.5-unit margin on each side keeps the enemy from flipping back and forth while
			// the player stands almost level with it.
			if (player.transform.position.x > transform.position.x + 0.5f && !vacham) {
				transform.rotation = new Quaternion (0, 180f, 0, 0);
			} else if (player.transform.position.x < transform.position.x - 0.5f && !vacham) {
				transform.rotation = Quaternion.identity;
			}		
		}
	}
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
			yield return new WaitForSeconds (Random.Range (0, 3f));
			wait = false;
		}
		// Each cycle waits 2 s, plays the shot only if still alive, then waits 2 s more and
		// restarts, so becoming invisible during the first wait skips that shot.
		if (!isDie) {
			yield return new WaitForSeconds (2f);
			if (!isDie) {
				anim.Play ("BanSungDai");
			}
			yield return new WaitForSeconds (2f);
			StartCoroutine ("HitAndRun");
		}
	}
	IEnumerator NhapNhay () {
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 0.5F);
		yield return new WaitForSeconds (0.2f);
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 1F);
		yield return new WaitForSeconds (0.2f);
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 0.5F);
		yield return new WaitForSeconds (0.2f);
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 1F);
		yield return new WaitForSeconds (0.2f);
		GetComponent<Renderer> ().material.color = new Color(1, 1, 1, 0.5F);
		Destroy (gameObject);
	}
	void Fire(){
		GameObject pew = (GameObject) Instantiate (Dan, point.transform.position, Quaternion.identity);
		pew.GetComponent<Rigidbody2D>().velocity = (point.transform.position - point2.transform.position) * 5;
	}
	void OnTriggerEnter2D(Collider2D coli){
		if (coli.gameObject.tag == "Player" && !isDie) {
			vacham = true;
			stop = false;
			StartCoroutine ("ChoChem");
		} else if (coli.gameObject.tag == "Dan" || coli.gameObject.tag == "Dan43") {
			isDie = true;
			stop = false;
			anim.Play ("Chet3");
			// PlayerPrefs.GetInt returns 0 for a missing key, so this sound plays unless a nonzero
			// value has been stored under sound.
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllEnemy (SoundEnemy.Die2);
			}
		} else if (coli.gameObject.tag == "DaoPlayer") {
			isDie = true;
			anim.Play ("ChetDao");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllPlayer (SoundPlayer.DapChao);
				hd.ControllEnemy (SoundEnemy.Die);
			}
		} else if (coli.gameObject.tag == "lux" || coli.gameObject.tag == "Dan22") {
			isDie = true;
			anim.Play ("ChetBoom");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllEnemy (SoundEnemy.Die1);
			}
		}
	}
	void OnTriggerExit2D (Collider2D coli) {
		if (coli.gameObject.tag == "Player") {
			vacham = false;
		}
	}
	IEnumerator ChoChem(){
		anim.Play ("DungNhin");
		// The ChemDao slash follows only if nothing killed the enemy during the half-second stare.
		yield return new WaitForSeconds (0.5f);
		if (!isDie) {
			anim.Play ("ChemDao");
		}
	}
}
