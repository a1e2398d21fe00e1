/*
 * Keeps the camera moving right with the player and, at set spots, glides it to fixed framing
 * points. While stop is false, each frame snaps the camera's x to the player's when the player is
 * ahead, so it never moves back left. While stop is true, the player's x entering one of four
 * windows triggers a one-second iTween move to a set point, once per window through its own fixpos
 * flag. The fourth move also clears stop so following resumes, and passing x 123 sets stop again.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

	private GameObject player;
	public bool stop;
	private bool fixpos,fixpos1,fixpos2,fixpos3;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		fixpos = stop = fixpos1 = fixpos2 = fixpos3 = false;
		// A "sound" pref of 1 turns this camera's audio off.
		if(PlayerPrefs.GetInt("sound")==1){
			GetComponent<AudioSource>().enabled=false;
		}
	}

	void Update () {
		if (player.transform.position.x > transform.position.x && stop == false) {
			transform.position = new Vector3 (player.transform.position.x, transform.position.y, -10);
		}
		if (player.transform.position.x > 37) {
			if (player.transform.position.x < 50 && stop == true && fixpos == false) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", 45.5f, "y", 5.5f, "z", -10f, "time", 1f, "easetype", iTween.EaseType.linear));
				fixpos = true;
			}
		}
		if (player.transform.position.x > 55) {
			if (player.transform.position.x < 58 && stop == true && fixpos1 == false) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", 63f, "y", 9f, "z", -10f, "time", 1f, "easetype", iTween.EaseType.linear));
				fixpos1 = true;
			}
		}
		if (player.transform.position.x > 73) {
			if (player.transform.position.x < 76 && stop == true && fixpos2 == false) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", 80f, "y", 5.5f, "z", -10f, "time", 1f, "easetype", iTween.EaseType.linear));
				fixpos2 = true;
			}
		}
		if (player.transform.position.x > 85) {
			if (player.transform.position.x < 90 && stop == true && fixpos3 == false) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", 92f, "y", 0f, "z", -10f, "time", 1f, "easetype", iTween.EaseType.linear));
				// Clearing stop here hands control back to the follow step, which resumes when the
				// player gets ahead of x 92.
				stop = false;
				fixpos3 = true;
			}
		}
		if(player.transform.position.x>123){
			stop = true;
		}
	}
}
