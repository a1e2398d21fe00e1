/*
 * Home button: a click starts a left-right wobble, and half a second later stops it, zeroes
 * rotation, doubles hoho's size, then loads StartGame after another half second.
 */
using UnityEngine;
using System.Collections;

public class btnHome : MonoBehaviour {
	bool stop;
	public GameObject hoho;
	// Use this for initialization
	void Start () {
		stop = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
		XoayTrai ();
		StartCoroutine ("home");
	}
	void XoayTrai()
	{
		// XoayTrai and XoayPhai call each other through iTween's onComplete every 0.05 s; the stop
		// check is the only thing that ends the loop.
		if (!stop) {
			iTween.RotateTo (gameObject, iTween.Hash ("z", 10, "time", 0.05f, "easetype", iTween.EaseType.linear, "onComplete", "XoayPhai"));
		}
	}
	void XoayPhai()
	{
		if (!stop) {
			iTween.RotateTo (gameObject, iTween.Hash ("z", -10, "time", 0.05f,"easetype",iTween.EaseType.linear, "onComplete", "XoayTrai"));
		}
	}
	IEnumerator home()
	{
		yield return new WaitForSeconds (0.5f);
		stop = true;
		transform.localEulerAngles = new Vector3 (0, 0, 0);
		iTween.ScaleTo (hoho, new Vector3 (2, 2, 1), 0.5f);
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("StartGame");
	}
}
