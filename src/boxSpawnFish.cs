/*
 * On the player's touch, spawns Fish 2 units to the left or right at random, then removes itself
 * so it fires once.
 */
using UnityEngine;

public class boxSpawnFish : MonoBehaviour
{
    public GameObject Fish;
	private int[] arr = { 1, -1 };
    void OnTriggerEnter2D(Collider2D coli)
    {
		if(coli.gameObject.tag == "Player"){
			Vector3 pos = new Vector3 (transform.position.x + 2 * arr [Random.Range (0, 2)], transform.position.y, 0);
			Instantiate (Fish, pos, new Quaternion ());
			Destroy (gameObject);
		}
	}



}
