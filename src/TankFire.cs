/*
 * Becoming visible starts a loop that plays "TankFire" every 1.5 to 3 seconds while hd.isDie is
 * false. BumChiu shows Khoi and fires Dan left at 5 units per second, and BanXong hides Khoi
 * again. Once hd.isDie is true, Update calls Play("MayBayNo") every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TankFire : MonoBehaviour 
{
	public GameObject Khoi;
	public GameObject Dan;
	public HandleTank hd;

	void Start () 
	{
		
	}
	void Update () 
	{
       
		if(hd.isDie)
		{
			GetComponent<Animator>().Play("MayBayNo");

		}
		
	}

	void OnBecameVisible()
	{
		 // Each time it becomes visible again, the firing loop starts afresh in place of any loop
		 // still running.
		 StopAllCoroutines();
		 StartCoroutine(Firez());
	}
	public IEnumerator Firez()
	{
		// If hd.isDie is true the coroutine ends without starting another, which stops the loop.
		if (!hd.isDie) {
				GetComponent<Animator> ().Play ("TankFire");
				yield return new WaitForSeconds (Random.Range (1.5f, 3f));
				StartCoroutine (Firez ());
		}
	}

	void BumChiu()
	{
		Khoi.SetActive(true);
		GameObject g=Instantiate(Dan,Khoi.transform.position,Quaternion.identity)as GameObject;
		g.GetComponent<Rigidbody2D>().velocity=Vector2.left*5;
	}
	void BanXong()
	{
		Khoi.SetActive(false);	
	}
	void Clear()
	{
		Destroy(gameObject);
	}

}
