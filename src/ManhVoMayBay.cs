/*
 * Drifts left at 2 units per second and is destroyed when it leaves view.
 */
using UnityEngine;

public class ManhVoMayBay : MonoBehaviour 
{
	void Start () 
	{
		
	}
	void Update () 
	{
		transform.Translate(Vector3.left*2*Time.deltaTime);
	}
	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
}
