/*
 * Sound toggle backed by the sound pref, where 0 means on and 1 off. Start shows the matching
 * sprite and enables or disables the AudioSource. A click flips the pref and the AudioSource at
 * once and starts the wobble. After half a second, Bat or Tat swaps the sprite and stops the
 * wobble.
 */
using UnityEngine;
using System.Collections;

public class btnSound : MonoBehaviour {
	bool stop;
	public Sprite SoundOn;
	public Sprite SoundOff;
	public AudioClip press;

	// Use this for initialization
	void Start () {
		stop = false;
		// A missing key reads 0, so a first run starts with sound on; any other value shows
		// SoundOn but leaves the AudioSource as it is.
		switch (PlayerPrefs.GetInt ("sound")) {
		case 0:
			GetComponent<SpriteRenderer> ().sprite = SoundOn;
			GetComponent<AudioSource> ().enabled = true;
			break;
		case 1:
			GetComponent<SpriteRenderer>().sprite = SoundOff;
			GetComponent<AudioSource>().enabled = false;
			break;
		default:
			GetComponent<SpriteRenderer>().sprite = SoundOn;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Once stop is set, rotation is zeroed every frame, overriding the angle left by the last
		// wobble tween.
		if (stop) {
			transform.localEulerAngles = new Vector3 (0, 0, 0);
		}
	}
	void OnMouseDown()
	{

		AudioSource.PlayClipAtPoint (press, transform.position);
		// Cleared on each click so the wobble can restart; Bat or Tat sets it again.
		stop = false;
		if(PlayerPrefs.GetInt ("sound") == 0){
			XoayTrai ();
			// Bat runs when sound is being turned off, so it shows SoundOff.
			StartCoroutine ("Bat");
			PlayerPrefs.SetInt("sound", 1);
			GetComponent<AudioSource>().enabled = false;
		}else{
			XoayTrai ();
			StartCoroutine ("Tat");
			PlayerPrefs.SetInt("sound", 0);
				GetComponent<AudioSource>().enabled = true;
		}
	}
	IEnumerator Bat()
	{
		yield return new WaitForSeconds (0.5f);
		stop = true;
		GetComponent<SpriteRenderer> ().sprite = SoundOff;	
	}
	IEnumerator Tat()
	{
		yield return new WaitForSeconds (0.5f);
		stop = true;	
		GetComponent<SpriteRenderer> ().sprite = SoundOn;
	}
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
}
