/*
 * Same click wobble as the home button, but once it stops, hoho is stretched to 1.4 wide and a
 * store page opens instead of a scene loading.
 */
using UnityEngine;
using System.Collections;

public class btnRate : MonoBehaviour {

	bool stop;
	public GameObject hoho;
	// Use this for initialization
	void Start () {
		// stop is only reset here, so after the first click finishes, later clicks no longer
		// wobble.
		stop = false;
	}
	
	// Update is called once per frame
	void Update () {
	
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
		yield return new WaitForSeconds (0.5f);
		stop = true;
		transform.localEulerAngles = new Vector3 (0, 0, 0);
		iTween.ScaleTo (hoho, new Vector3 (1.4f, 1,1), 0.5f);
		yield return new WaitForSeconds (0.5f);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.metaslug");
	}
	void OnMouseDown()
	{
		XoayTrai ();
		StartCoroutine ("home");
	}
}
