using UnityEngine;
using System.Collections;

public class CrashDevice : MonoBehaviour {
	// Use this for initialization

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Any collider starts this, not only the player.
	/// </summary>
	void OnTriggerEnter2D (Collider2D coli)
	{
		StartCoroutine("Crash");
	}

	IEnumerator Crash ()
	{
		// Freezes physics and scaled time for the whole game.
		Time.timeScale = 0f;
		yield return new WaitForSecondsRealtime(3);
		Application.Quit();
	}
}
