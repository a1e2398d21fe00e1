using UnityEngine;

public class Movebg : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The offset grows 0.05 per second of scaled time, so one full texture width every 20 s.
		// It stops while paused.
		Vector2 offset = new Vector2(Time.time * 0.05f, 0);
		GetComponent<Renderer>().material.mainTextureOffset = offset;
	}
}
