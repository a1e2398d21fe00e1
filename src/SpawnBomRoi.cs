/*
 * When the Player enters this trigger, it drops Bom 13 units ahead in x at height 6.5, then
 * destroys itself so it fires only once.
 */
using UnityEngine;

public class SpawnBomRoi : MonoBehaviour 
{
	public GameObject Bom;
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	void OnTriggerEnter2D(Collider2D coli)
	{
		if(coli.gameObject.tag=="Player")
		{
			Instantiate(Bom,new Vector3(transform.position.x+13,6.5f,0),Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
