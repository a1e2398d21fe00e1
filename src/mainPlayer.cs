/*
 * Moves its object left each frame by the static speed, which ReadyPlayer's coroutines write; at
 * exactly 7, the first two children's animators go from 0.6 to 2.
 */
using UnityEngine;

public class mainPlayer : MonoBehaviour {
	void Start () {
		transform.GetChild (0).gameObject.GetComponent <Animator>().speed = 0.6f;
		transform.GetChild (1).gameObject.GetComponent <Animator>().speed = 0.6f;
		speed = 0;

	}
	public static float speed;
	void Update () {
		transform.Translate (Vector3.left * speed * Time.deltaTime);
		if (speed == 7) {
			transform.GetChild (0).gameObject.GetComponent <Animator>().speed = 2f;
			transform.GetChild (1).gameObject.GetComponent <Animator>().speed = 2f;
		}

	 }
}
