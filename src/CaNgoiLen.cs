/*
 * Spawns a Fish prefab half a unit above itself; DesWater destroys this object.
 */
using UnityEngine;

public class CaNgoiLen : MonoBehaviour {
	void SpawnFish(){
		Instantiate (Resources.Load ("Fish"), new Vector3 (transform.position.x, transform.position.y + 0.5f, 0), Quaternion.identity);
	}
	void DesWater(){
		Destroy (gameObject);
	}
}
