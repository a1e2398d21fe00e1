/*
 * Works like SpawnCrep, spawning at (13, 0, -5), but the group first slides to x 8 and, after
 * spawning, slides on to x 13. It is destroyed when it runs out of children, or when it leaves
 * view after having been seen.
 */
using UnityEngine;

public class SpawnPilot : MonoBehaviour {

	public int slChild;
	public GameObject nextCrep;
	private bool isSpawn,DoneSpawn;

	void Start () {
		iTween.MoveTo (gameObject, iTween.Hash ("x", 8,  "time", 1.5f, "easetype", iTween.EaseType.linear));
	}

	void Update () {
		if (transform.childCount <= slChild && isSpawn == false && PlayerPrefs.GetInt ("die") == 0) {
			Instantiate (nextCrep, new Vector3(13,0,-5), Quaternion.identity);
			iTween.MoveTo (gameObject, iTween.Hash ("x", 13f, "time", 2f, "easetype", iTween.EaseType.linear));
			isSpawn = true;
		}
		if (transform.childCount == 0) {
			Destroy (gameObject);
		}
	}
	void OnBecameInvisible(){
		if (DoneSpawn == true) {
			Destroy (gameObject);
		}
	}
	void OnBecameVisible(){
		DoneSpawn = true;
	}
}
