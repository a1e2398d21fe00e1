/*
 * After 0.1 seconds the rocket flies along its local right axis at 13 units per second. It stops
 * and plays "XeNo" when it touches an object tagged enemy, biker, BomRoi or tank, and may also
 * play the tank explosion sound. des destroys it, and so does leaving view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Rocket : MonoBehaviour 
{
	private HandleSound hd;
	void Start () 
	{
		StartCoroutine(TienLen());
		// hd is found after the coroutine starts, but the coroutine only uses the Rigidbody2D, and
		// hd is set before any trigger handler needs it.
		hd=FindObjectOfType(typeof(HandleSound)) as HandleSound;

	}
	void Update () 
	{
		
	}
	IEnumerator TienLen()
	{
		yield return new WaitForSeconds(0.1f);
		// transform.right follows the rocket's rotation, so the rotation it spawns with sets its
		// flight direction.
		GetComponent<Rigidbody2D>().velocity=transform.right*13;
	}
	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
	void OnTriggerEnter2D(Collider2D coli)
	{
		// All four handled tags run the same steps. Any other tag falls to default, and the rocket
		// keeps flying.
		switch (coli.gameObject.tag) 
		{
		case "enemy":
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.ControllEnemy(SoundEnemy.TankNo);
			}
			
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			GetComponent<Animator> ().Play ("XeNo");
			break;
		case "biker":
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.ControllEnemy(SoundEnemy.TankNo);
			}
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			GetComponent<Animator> ().Play ("XeNo");
			break;
		case "BomRoi":
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.ControllEnemy(SoundEnemy.TankNo);
			}
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			GetComponent<Animator> ().Play ("XeNo");
			break;
			
		case "tank":
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.ControllEnemy(SoundEnemy.TankNo);
			}
			GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
			GetComponent<Animator> ().Play ("XeNo");
			break;
		default:
			break;
		}
	}
	void des()
	{
		Destroy (gameObject);
	}
}
