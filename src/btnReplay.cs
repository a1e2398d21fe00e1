/*
 * Replay button that pulses between 0.9 and 1 scale from start; a click wobbles it, then doubles
 * the to object's size and loads Scene1.
 */
using UnityEngine;
using System.Collections;

public class btnReplay : MonoBehaviour {
	/// <summary>
	/// Set true in Start and never cleared here, so the BeVao and ToRa pulse loop, one second each
	/// way, runs for the object's lifetime.
	/// </summary>
	bool scale;
	public GameObject to;
	bool stop;
	// Use this for initialization
	void Start () {
		scale = true;
		BeVao ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void BeVao()
	{
		if (scale) {
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.9f, "y", 0.9f, "time", 1f, "easetype", iTween.EaseType.linear, "onComplete", "ToRa"));
		}
	}
	void ToRa()
	{
		if (scale) {
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 1f, "easetype", iTween.EaseType.linear, "onComplete", "BeVao"));
		}
	}
	/// <summary>
	/// Wobble loop chained through onComplete, ended only by stop in WaitLoadScene.
	/// </summary>
	void XoayTrai()
	{
		if (!stop) {
			iTween.RotateTo (gameObject, iTween.Hash ("z", 10, "time", 0.05f,"easetype",iTween.EaseType.linear, "onComplete", "XoayPhai"));
		}
	}
	void XoayPhai()
	{
		if (!stop) {
			iTween.RotateTo (gameObject, iTween.Hash ("z", -10, "time", 0.05f,"easetype",iTween.EaseType.linear, "onComplete", "XoayTrai"));
		}
	}
	void OnMouseDown()
	{
		XoayTrai ();
		StartCoroutine ("WaitLoadScene");
	}
	IEnumerator WaitLoadScene()
	{
		yield return new WaitForSeconds (0.5f);
		stop = true;
		// The 0.5 s grow matches the 0.5 s wait that follows, so the scene loads as the tween
		// ends.
		iTween.ScaleTo (to.gameObject, iTween.Hash ("x", 2f, "y", 2f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("Scene1");
	}
}
