/*
 * Drags the camera right with the player, never left, until the player passes x 134 and sets stop;
 * a "sound" pref of 1 disables its AudioSource.
 */
using UnityEngine;

public class CameraFollow1 : MonoBehaviour {

	private GameObject player;
	public bool stop;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		stop = false;
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().enabled=false;
		}
	}

	void Update () {
		if (player.transform.position.x > transform.position.x && stop == false) {
			transform.position = new Vector3 (player.transform.position.x, transform.position.y, -10);
		}
		if (player.transform.position.x > 134) {
			stop = true;
		}
	}
}
