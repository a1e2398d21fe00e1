/*
 * Destroys its own game object when phahuy is called on it.
 */
using UnityEngine;

public class BaoCatNo : MonoBehaviour {
	void phahuy(){
		Destroy (gameObject);
	}
}
