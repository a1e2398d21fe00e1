/*
 * Shot plays audi and fires a Rocket along +x at speed 13; DoneShot hides this object again.
 */
using UnityEngine;

public class RocketFire : MonoBehaviour {

	public GameObject Rocket;
	public AudioClip audi;

	void Shot(){
		AudioSource.PlayClipAtPoint (audi, transform.position);
		GameObject g=(GameObject)Instantiate (Rocket, transform.position, Quaternion.identity);
		g.GetComponent<Rigidbody2D> ().velocity = g.transform.right * 13;
	}
	void DoneShot(){
		gameObject.SetActive (false);
	}
}
