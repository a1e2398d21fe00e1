/*
 * Enemy rocket with 2 HP: Dan43 takes 1, and Dan22 or contact with the player empties it. At
 * exactly 0 it disables its collider, plays Khoi and destroys duoi.
 */
using UnityEngine;

public class rkEnemy : MonoBehaviour {
	private int HP;
	public GameObject duoi;
	void Start () {
		HP = 2;
	}
	
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D coli){
		if (coli.gameObject.CompareTag ("Dan43")) {
			HP--;
		} else if(coli.gameObject.CompareTag ("Dan22")||coli.gameObject.CompareTag ("Player")) {
			HP -= HP;
		}
		if (HP == 0) {
			GetComponent<BoxCollider2D> ().enabled = false;
			GetComponent<Animator> ().Play ("Khoi");
			Destroy (duoi.gameObject);
		}
	}
	void DoneShot(){
		// Removes the parent, which takes this object with it.
		Destroy (transform.parent.gameObject);
	}
	void Shot(){
	}
}
