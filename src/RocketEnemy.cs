/*
 * Homes in on the player: each frame it moves 2 units per second forward, then faces the player.
 */
using UnityEngine;

public class RocketEnemy : MonoBehaviour {
    private GameObject player;
	
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
	}
	
	void Update () {
        transform.Translate(Vector3.forward * 2 * Time.deltaTime);
        transform.LookAt(player.transform);
	}
}
