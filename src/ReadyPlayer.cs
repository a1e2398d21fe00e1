/*
 * Runs the intro character. btnplay sets the static run flag, and Update then plays LetGo and
 * shrinks the first child. The letgo and Nhanhcmnl coroutines turn on motion so Update moves the
 * character right. They also write mainPlayer.speed: 0.8, then 7. Leaving every camera's view
 * reloads Play1.
 */
using UnityEngine;
using System.Collections;

public class ReadyPlayer : MonoBehaviour {
	/// <summary>
	/// Static so btnplay can raise it without a reference; Start clears it so a value left over
	/// from an earlier scene does not fire LetGo on load.
	/// </summary>
	public static bool run = false;
	Animator anim;
	bool motion;
	float speed;
	// Use this for initialization
	void Start () {
		run = false;
		anim = GetComponent<Animator> ();
		motion = false;
		speed = 3;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (motion) {
			// y is pinned at -2.1 every moving frame, so only x changes while running.
			transform.position = new Vector3(transform.position.x, -2.1f, transform.position.z);
			anim.Play("Run");
			transform.Translate(Vector3.right *speed* Time.deltaTime);
		}
		if (run == true) {
			anim.Play("LetGo");
			iTween.ScaleTo(transform.GetChild(0).gameObject, new Vector3(0.5f, 0.5f, 1), 0.2f);
			// Cleared in the same frame, so LetGo and the scale tween start once per request.
			run = false;
		}
	}
	IEnumerator letgo()
	{
		transform.GetChild (0).gameObject.SetActive (false);
		motion = true;
		mainPlayer.speed = 0.8f;
		yield return new WaitForSeconds (1f);
		motion = false;
		transform.position = new Vector3 (transform.position.x, transform.position.y + 0.2f, 0);
		anim.Play ("NhanhCmnl");
	}
	void OnBecameInvisible() {
		Application.LoadLevel("Play1");
	}
	IEnumerator Nhanhcmnl()
	{
		iTween.ScaleTo(transform.GetChild(1).gameObject, new Vector3(0.5f, 0.5f, 1), 0.2f);
		yield return new WaitForSeconds (1f);
		transform.GetChild (1).gameObject.SetActive (false);
		iTween.ScaleTo(transform.GetChild(2).gameObject, new Vector3(0.5f, 0.5f, 1), 0.2f);
		yield return new WaitForSeconds (1f);
		transform.GetChild (2).gameObject.SetActive (false);
		// 7 is the exact value mainPlayer.Update compares against to raise its child animators'
		// speed.
		mainPlayer.speed = 7;
		yield return new WaitForSeconds (0.5f);
		anim.Play ("IDLE");
		iTween.ScaleTo(transform.GetChild(3).gameObject, new Vector3(0.5f, 0.5f, 1), 0.2f);
		yield return new WaitForSeconds (1f);
		transform.GetChild (3).gameObject.SetActive (false);
		motion = true;
		speed = 5;
	}
}
