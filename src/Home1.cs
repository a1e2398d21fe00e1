/*
 * Clicking this object's collider loads the "introGame" scene.
 */
using UnityEngine;

public class Home1 : MonoBehaviour {

	void OnMouseDown ()
	{
		Application.LoadLevel ("introGame");
	}
}
