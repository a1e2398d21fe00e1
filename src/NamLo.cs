/*
 * Every 3 to 6 seconds, while HP is positive, the object spawns glo at its first child. Dan43 hits
 * take 1 HP and Dan22 hits take 2, and each hit flashes the sprite black. The damage stages come
 * when HP drops to 20, 10 and 0. They spawn Vun1, then Vun2 with the SapChet sprite, then Vun3
 * with a red tint and the collider turned off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NamLo : MonoBehaviour 
{
	public Sprite SapChet;
	public int HP;
	public GameObject Vun1;
	public GameObject Vun2;
	public GameObject Vun3;
	public GameObject glo;
	void Start () 
	{
		StartCoroutine(fire());
	}
	
	void Update () 
	{
	
	}
	IEnumerator fire()
	{
		// These float arguments choose the float overload, so the wait can be any fractional value
		// in the range.
		yield return new WaitForSeconds(Random.Range(3.0f,6f));
		if(HP>0)
		{
			Instantiate(glo,transform.GetChild(0).position,Quaternion.identity);
			StartCoroutine(fire());
		}
		
	}
	void OnTriggerEnter2D(Collider2D coli)
	{
		int truoc=HP;
		if(coli.gameObject.CompareTag("Dan43"))
		{
			HP--;
		}
		else if(coli.gameObject.CompareTag("Dan22"))
		{
			HP-=2;
		}
		StartCoroutine(TrungDan(truoc));
	}
	IEnumerator TrungDan(int truoc)
	{
		// This read runs before the first yield, so it holds HP right after this hit. For example
		// 11 falling to 9 triggers only the 10 stage.
		int sau=HP;
		GetComponent<SpriteRenderer>().color=new Color(0,0,0,1);
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
		// Each stage comes once, on the hit that takes HP from above it to it or below.
		if(truoc>20 && sau<=20)
		{
			Instantiate(Vun1,transform.position,Quaternion.identity);
		}
		if(truoc>10 && sau<=10)
		{
			Instantiate(Vun2,transform.position,Quaternion.identity);
			GetComponent<SpriteRenderer>().sprite=SapChet;
		}
		if(truoc>0 && sau<=0)
		{
			Instantiate(Vun3,transform.position,Quaternion.identity);
			GetComponent<SpriteRenderer>().color=new Color(1,0,0,1);
			GetComponent<PolygonCollider2D>().enabled=false;
		}
		
	}
}
