/*
 * Once this group is down to slChild children or fewer and "die" is 0, spawns nextCrep once at
 * (15, 0, -5); it destroys itself when no children remain.
 */
using UnityEngine;

public class SpawnCrep : MonoBehaviour {

	public int slChild;
	public GameObject nextCrep;
	private bool isSpawn;

	void Start () {
		
	}

	void Update () {
		if (transform.childCount <= slChild && isSpawn == false && PlayerPrefs.GetInt ("die") == 0) {
			Instantiate (nextCrep, new Vector3(15,0,-5), Quaternion.identity);
			isSpawn = true;
		}
		if (transform.childCount == 0) {
			Destroy (gameObject);
		}
	}
}
