/*
 * Player rocket that halts on hitting an "enemy" or "crep" object, turns off its collider and
 * plays LuuDanNo, with a sound while "sound" is 0. huy, or leaving the camera view, destroys it.
 */
using UnityEngine;

public class RocketControll : MonoBehaviour {
	private SoundControll sc;
	void Start () {
		sc = FindObjectOfType (typeof(SoundControll)) as SoundControll;
	}
	void Update () {
		
	}
	void OnBecameInvisible(){
		Destroy (gameObject);
	}

	void OnTriggerEnter2D(Collider2D coli){
		if (coli.gameObject.CompareTag ("enemy")||coli.gameObject.CompareTag ("crep")) {
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			GetComponent<BoxCollider2D> ().enabled = false;
			GetComponent<Animator> ().Play ("LuuDanNo");
			if (PlayerPrefs.GetInt ("sound") == 0) {
				sc.PlaySoundEnemy (soundEnem.rocket);
			}
		}
	}

	void huy(){
		Destroy (gameObject);
	}
}
