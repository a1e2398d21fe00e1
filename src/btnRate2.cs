/*
 * Rate button without a scale effect: a click plays press when the sound pref is 0, wobbles for
 * 0.1 s, resets rotation, then opens a store page half a second later.
 */
using UnityEngine;
using System.Collections;

public class btnRate2 : MonoBehaviour {

	/// <summary>
	/// Start sets nothing, so this begins false and the first click can wobble.
	/// </summary>
	bool stop;
	public AudioClip press;
	// Use this for initialization
	void Start () {
	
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
			iTween.RotateTo (gameObject, iTween.Hash ("z", -10, "time", 0.05f, "easetype", iTween.EaseType.linear, "onComplete", "XoayTrai"));
		}
	}
	IEnumerator home()
	{
		yield return new WaitForSeconds (0.1f);
		stop = true;
		transform.localEulerAngles = new Vector3 (0, 0, 0);
		yield return new WaitForSeconds (0.5f);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.metalslug.contra");
	}
	void OnMouseDown()
	{
		// 0 is what btnSound writes when sound is on; a missing key also reads 0.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			AudioSource.PlayClipAtPoint (press, transform.position);
				}
		XoayTrai ();
		StartCoroutine ("home");
	}
}
