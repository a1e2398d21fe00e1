/*
 * A Dan43 hit takes 1 hp and a Dan22 hit takes 2, and each hit flashes the sprite black for 0.1
 * seconds. Falling to 20 or below swaps in SapChet and spawns Vun1. Falling to 0 or below tints it
 * red, turns off its collider and spawns Vun2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class BossPlane : MonoBehaviour 
{
	public int hp;
	public Sprite SapChet;
	public GameObject Vun1;
	public GameObject Vun2;
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	void OnTriggerEnter2D(Collider2D coli)
	{
		// The hp from before the hit goes to the coroutine so it can tell which thresholds this
		// hit crossed; for example a Dan22 hit at 21 gives 19, so the 20 stage fires.
		int truoc=hp;
		if(coli.gameObject.CompareTag("Dan43"))
		{
			hp--;
		}
		else if(coli.gameObject.CompareTag("Dan22"))
		{
			hp-=2;
		}
		StartCoroutine(TrungDan(truoc));
	}
	IEnumerator TrungDan(int truoc)
	{
		int sau=hp;
		GetComponent<SpriteRenderer>().color=new Color(0,0,0,1);
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
		// Each stage comes once, on the hit that takes hp from above it to it or below.
		if(truoc>20 && sau<=20)
		{
			GetComponent<SpriteRenderer>().sprite=SapChet;
			Instantiate(Vun1,transform.position,Quaternion.identity);
		}
		if(truoc>0 && sau<=0)
		{
			GetComponent<SpriteRenderer>().color=new Color(1,0,0,1);
			GetComponent<PolygonCollider2D>().enabled=false;
			Instantiate(Vun2,transform.position,Quaternion.identity);
		}

	}
}
