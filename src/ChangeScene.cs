using UnityEngine;

public class ChangeScene : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only a "Player"-tagged collider loads Play2; anything else passes through.
	/// </summary>
	void OnTriggerEnter2D (Collider2D coli)
	{
		if (coli.gameObject.tag == "Player") {
			Application.LoadLevel("Play2");
		}
	}
}
