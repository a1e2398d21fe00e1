/*
 * A collider tagged "Player" entering this trigger loads "Scene2"; all other colliders are
 * ignored.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D coli)
	{
		if (coli.gameObject.tag == "Player") {
			Application.LoadLevel("Scene2");
		}
	}
}
