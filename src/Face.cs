/*
 * On a click, the object wobbles its z rotation left and right with iTween, then after half a
 * second stops the wobble, zeroes its rotation and stretches hoho, and after another half second
 * opens the Android share chooser with a plain-text subject and body. XoayTrai and XoayPhai keep
 * calling each other through iTween's onComplete callback until home sets stop. stop is reset only
 * in Start, so a later click skips the wobble and only runs home again.
 */
using UnityEngine;
using System.Collections;

public class Face : MonoBehaviour {
	// Use this for initialization
	bool stop;
	public GameObject hoho;
	void Start () {
		stop = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Rotates to z 10 over 0.05 s, then iTween calls XoayPhai by name, which rotates to z -10 and
	/// calls back here, so the swing repeats every 0.05 s while stop is false.
	/// </summary>
	void XoayTrai ()
	{
		if (!stop) {
			iTween.RotateTo(gameObject,iTween.Hash("z",10,"time",0.05f,"easetype",iTween.EaseType.linear,"onComplete","XoayPhai"));
		}
	}
	
	void XoayPhai ()
	{
		if (!stop) {
			iTween.RotateTo(gameObject,iTween.Hash("z",-10,"time",0.05f,"easetype",iTween.EaseType.linear,"onComplete","XoayTrai"));
		}
	}

	IEnumerator home ()
	{
		yield return new WaitForSeconds(0.5f);
		stop = true;
		// The rotation is zeroed right after stop is set, so the face settles upright.
		transform.localEulerAngles = new Vector3(0,0,0);
		iTween.ScaleTo(hoho,new Vector3(1.4f,1f,1f),0.5f);
		yield return new WaitForSeconds(0.5f);
		string subject = "Check out! This game very awesome!";
		string body = "https://play.google.com/store/apps/details?id=com.example.game";
		
		// The share intent is built through Unity's Java bridge classes, which only work in an
		// Android player.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		// createChooser wraps the intent so the user picks the target app; Unity's current
		// activity starts it.
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "YO BRO! WANNA SHARE?");
		currentActivity.Call("startActivity", jChooser);
	}

	void OnMouseDown ()
	{
		XoayTrai ();
		StartCoroutine ("home");
	}
}
