/*
 * Resume button that breathes between 0.5x0.7 and 0.6x0.8 scale while its alpha moves between 0.8
 * and 1 each second; a click shows btn, hides Pau and restores timeScale.
 */
using UnityEngine;

public class btnResume : MonoBehaviour {
	public GameObject Pau;
	public GameObject btn;
	// Use this for initialization
	void Start () {
		ThuNho ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void PhongTo()
	{
		iTween.ScaleTo(gameObject, iTween.Hash ("x", 0.6f, "y", 0.8f, "time", 1f, "easetype", iTween.EaseType.linear, "onComplete", "ThuNho"));
		iTween.ColorTo (gameObject, new Color (1, 1, 1, 1), 1);
	}
	void ThuNho()
	{
		iTween.ScaleTo(gameObject, iTween.Hash ("x", 0.5f, "y", 0.7f, "time", 1f, "easetype", iTween.EaseType.linear, "onComplete", "PhongTo"));
		iTween.ColorTo (gameObject, new Color (1, 1, 1, 0.8f), 1);
	}
	void OnMouseDown()
	{
		btn.gameObject.SetActive (true);
		Pau.gameObject.SetActive (false);
		// Setting timeScale back to 1 lets Time.deltaTime-based movement run again.
		Time.timeScale = 1;
	}
}
