/*
 * Every 3 to 8 seconds, while HP is above zero, the gun fires three Dan shots from its first
 * child. Hits take 1 or 2 HP and flash the sprite black; at zero HP the collider is turned off and
 * the sprite turns red.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GunPlane : MonoBehaviour 
{
	public GameObject Dan;
	public int HP;
	void Start () 
	{
		StartCoroutine(fire());
	}
	void Update () 
	{
	
	}
	IEnumerator fire()
	{
		yield return new WaitForSeconds(Random.Range(3.0f,8f));
		if(HP>0)
		{
			// i of -1, 0 and 1 gives velocities (-4,-1), (-4,0) and (-4,1), a three-way spread to
			// the left.
			for(int i=-1;i<=1;i++)
			{
				GameObject g=Instantiate(Dan,transform.GetChild(0).position,Quaternion.identity)as GameObject;
				g.GetComponent<Rigidbody2D>().velocity=new Vector2(-4,i);
			}
			// Each round starts a fresh coroutine, and the chain ends at the first wait that finds
			// HP at zero or below.
			StartCoroutine(fire());
		}
	}
	void OnTriggerEnter2D(Collider2D coli)
	{
		if(coli.gameObject.CompareTag("Dan43"))
		{
			HP--;
		}
		else if(coli.gameObject.CompareTag("Dan22"))
		{
			HP-=2;
		}
		StartCoroutine(TrungDan());
	}
	IEnumerator TrungDan()
	{
		GetComponent<SpriteRenderer>().color=new Color(0,0,0,1);
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().color=new Color(1,1,1,1);
		if(HP<=0)
		{
			GetComponent<PolygonCollider2D>().enabled=false;
			GetComponent<SpriteRenderer>().color=new Color(1,0,0,1);
		}
		
	}
}
