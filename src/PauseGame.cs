/*
 * Pause hides btn, shows the Pau panel and freezes scaled time by setting timeScale to 0; this
 * class never sets it back.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {
	public GameObject Pau;
	public GameObject btn;
	// Use this for initialization
	void Start () {
		
	}
	

	public void Pause ()
	{
		btn.gameObject.SetActive (false);
		Pau.gameObject.SetActive (true);
		Time.timeScale = 0f;
	}
}
