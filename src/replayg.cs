/*
 * Clicking the object's collider reloads the map1 scene.
 */
using UnityEngine;

public class replayg : MonoBehaviour {

	void OnMouseDown()
	{
		Application.LoadLevel ("map1");
	}	
}
