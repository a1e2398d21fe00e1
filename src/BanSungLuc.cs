/*
 * Runs a pistol enemy that faces the player, repeats a draw-pistol animation every 2.5 seconds
 * while on screen, and walks after the player once contact has ended. Player contact sets dichuyen
 * to stop walking and starts the look-then-slash ChoChem. Leaving contact plays the idle look, and
 * w resumes walking a second later. Hits are told apart by tag and each plays its own death
 * animation, with isDie also set while off screen.
 */
using UnityEngine;
using System.Collections;

public class BanSungLuc : MonoBehaviour {
	private GameObject player;
	private Animator anim;
	private bool isNear;
	private bool isDie;
	private float speed;
	private bool dichuyen = true;
	private bool wait = true;
	private bool PlayerDie;
	public GameObject Dan;
	public GameObject point;
	public GameObject point2;
	private HandleSound hd;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		anim = GetComponent<Animator> ();
		PlayerDie = false;
		hd = FindObjectOfType (typeof(HandleSound)) as HandleSound;
	}
	void Update () {
		if (player.transform.position.x > transform.position.x) {
			transform.rotation = new Quaternion (0, 180f, 0, 0);
		} else if (player.transform.position.x < transform.position.x) {
			transform.rotation = Quaternion.identity;
		}	
		// Walking runs only after w has cleared dichuyen, since it starts true, and it halts
		// within 0.5 units of the player horizontally.
		if (!dichuyen) {
			if (Mathf.Abs (player.transform.position.x - transform.position.x) > 0.5f && !isDie) {
				transform.Translate (Vector3.left * speed * Time.deltaTime);
				anim.Play ("ChayBo");
			}
		}
	}
	void FixedUpdate(){
		// A layer-13 collider at child 1's position stops walking by setting speed to 0; otherwise
		// the enemy moves at 2.5 units per second.
		if (Physics2D.Raycast (transform.GetChild (1).gameObject.transform.position, Vector2.left, 0, 1 << 13).collider != null) {
			speed = 0;
		} else {
			speed = 2.5f;
		}	

	}
	void OnBecameVisible(){
		isDie = false;
		StopCoroutine ("AISungLuc");
		StartCoroutine ("AISungLuc");
	}
	void OnBecameInvisible(){
		isDie = true;
	}
	void BanSung(){
		GameObject pew = (GameObject) Instantiate (Dan, point2.transform.position, Quaternion.identity);
		// The shot leaves point2 along the point-to-point2 direction, scaled by 8: if point2 sits
		// 0.5 units left of point, the bullet travels left at 4 units per second.
		pew.GetComponent<Rigidbody2D>().velocity = (point2.transform.position - point.transform.position) * 8;
	}
	IEnumerator AISungLuc(){
		if (wait) {
			// The random opening delay of up to 3.5 s happens only on the first run; wait stays
			// false for later restarts.
			yield return new WaitForSeconds (Random.Range (0, 3.5f));
			wait = false;
		}
		if (!isDie) {
			anim.Play ("RutSungLuc");
			yield return new WaitForSeconds (2.5f);
			StartCoroutine ("AISungLuc");
		}
	}
	void OnTriggerEnter2D(Collider2D coli){
		if (coli.gameObject.tag == "Player" && !isDie) {
			dichuyen = true;
			StartCoroutine ("ChoChem");
		} else if (coli.gameObject.tag == "Dan" || coli.gameObject.tag == "Dan43") {
			isDie = true;
			// Bullets are destroyed on hit, while a DaoPlayer collider is left in place.
			Destroy (coli.gameObject);
			anim.Play ("Chet3");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllEnemy (SoundEnemy.Die1);
			}
		} else if (coli.gameObject.tag == "DaoPlayer") {
			isDie = true;
			anim.Play ("ChetDao");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllPlayer (SoundPlayer.DapChao);
				hd.ControllEnemy (SoundEnemy.Die2);
			}
		} else if (coli.gameObject.tag == "lux" || coli.gameObject.tag == "Dan22") {
			isDie = true;
			anim.Play ("ChetBoom");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				hd.ControllEnemy (SoundEnemy.Die);
			}
		}
	}
	IEnumerator ChoChem(){
		anim.Play ("DungNhin");
		yield return new WaitForSeconds (0.5f);
		if (!isDie) {
			anim.Play ("ChemDao");
		}
	}
	void OnTriggerExit2D (Collider2D coli) {
		if (coli.gameObject.tag == "Player" && !isDie) {
			anim.Play ("DungNhin");
			StartCoroutine ("w");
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
