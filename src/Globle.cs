/*
 * The object starts with 2 HP. A Dan43 hit takes 1, and a Dan22 or Player contact takes all of it.
 * Every trigger contact flashes it pink for 0.05 seconds; at zero HP it stops, turns off its
 * collider and plays "Khoi". DoneShot destroys it, and so does leaving view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Globle : MonoBehaviour 
{
	private int HP;
	void Start () 
	{
		HP=2;
	}
	
	void Update () 
	{

	}
	void OnTriggerEnter2D(Collider2D coli)
	{
		if(coli.gameObject.CompareTag("Dan43"))
		{
			HP--;
		}
		else if(coli.gameObject.CompareTag("Dan22") || coli.gameObject.CompareTag("Player"))
		{
			HP-=HP;
		}
		// The flash runs for any other tag too, but HP is left unchanged.
		StartCoroutine(TrungDan());
	}
	IEnumerator TrungDan()
	{
		GetComponent<SpriteRenderer>().color=new Color(1,0.8f,0.8f,1);
		yield return new WaitForSeconds(0.05f);
		GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
		if(HP<=0)
		{
			GetComponent<Rigidbody2D>().velocity=Vector2.zero;
			GetComponent<CircleCollider2D>().enabled=false;
			GetComponent<Animator>().Play("Khoi");
		}
	}
	void DoneShot()
	{
		Destroy(gameObject);
	}
	void Shot()
	{
	}
	void OnBecameInvisible()
	{
		Destroy(gameObject);
	}
}
