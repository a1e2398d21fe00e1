/*
 * Enemy that slides to x 6.5 over 1.5 s, and iTween's oncomplete then calls fire. fire waits 1 to
 * 3 s on its first run only, shoots Dan from child 2 toward the player, and restarts itself every
 * 1.5 to 3.5 s until isDie. hp starts at 10; Dan22 takes 2 and Dan43 takes 1. At zero it falls
 * under half gravity with its collider off.
 */
using UnityEngine;
using System.Collections;

public class PilotEnemy : MonoBehaviour {
	private bool isDie;
	private int hp;
	private GameObject player;
	public GameObject Dan;
	private bool wait, Done;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		iTween.MoveTo (gameObject, iTween.Hash ("x",6.5f, "time",1.5f, "easetype", iTween.EaseType.linear, "oncomplete", "fire"));
		hp = 10;
	}

	void Update () {
		
	}


	IEnumerator fire(){
		if (wait == false) {
			yield return new WaitForSeconds (Random.Range (1f, 3f));
			wait = true;
		}
		GameObject g = (GameObject)Instantiate (Dan,transform.GetChild(2).position,Quaternion.identity);
		g.GetComponent<Rigidbody2D> ().velocity = (player.transform.position - transform.position) / 2;

		yield return new WaitForSeconds (Random.Range (1.5f, 3.5f));
		if (!isDie) {
			StartCoroutine (fire ());
		}
	}
	void OnBecameVisible(){
		Done = true;
	}
	/// <summary>
	/// Done keeps it from being destroyed before it has ever been on screen.
	/// </summary>
	void OnBecameInvisible(){
		if (Done == true) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter2D(Collider2D coli){
		if (coli.gameObject.CompareTag ("Dan22")) {
			hp-=2;
		} else if (coli.gameObject.CompareTag ("Dan43")) {
			hp--;
		}
		if (hp <= 0) {
			isDie = true;
			GetComponent<Rigidbody2D> ().gravityScale = 0.5f;
			GetComponent<PolygonCollider2D> ().enabled = false;
		}
	}
}
