/*
 * Opens a store page when the object's collider is clicked.
 */
using UnityEngine;

public class rate1 : MonoBehaviour {
	void OnMouseDown()
	{Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.metalslug.contra");}
}
