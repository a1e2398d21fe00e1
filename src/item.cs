/*
 * When the Player touches the pickup, it may play the item sound, becomes fully transparent and
 * loses its BoxCollider2D, so it cannot trigger again. Appear then shows each num object in turn,
 * removes them all, and destroys the pickup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class item : MonoBehaviour 
{
	public  GameObject[] num;
	public int score;
	HandleSound hd;
	void Start () 
	{
		hd=FindObjectOfType(typeof(HandleSound)) as HandleSound;
	}

	void Update () 
	{
	
	}
	void OnTriggerEnter2D(Collider2D coli)
	{
		if(coli.gameObject.tag=="Player")
		{
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.OtherSounds(OtherSound.Item);
			}
			GetComponent<SpriteRenderer>().color=new Color(0,0,0,0);
			// Removing the collider, not just hiding the sprite, keeps a second touch from
			// starting Appear twice.
			Destroy(GetComponent<BoxCollider2D>());
			StartCoroutine(Appear());
		}
	}
	IEnumerator Appear()
	{
		List<GameObject> danhsach=new List<GameObject>();
		for(int i=0;i<num.Length;i++)
		{
			// The i-th copy sits at x+1+0.2i and y+1.2, so the third is at x+1.4. Each copy then
			// rises 0.2 over 0.2 seconds.
			GameObject g=Instantiate(num[i].gameObject,new Vector3(transform.position.x+1+i*0.2f,transform.position.y+1.2f,0),Quaternion.identity)as GameObject;
			iTween.MoveTo(g.gameObject,iTween.Hash("y",g.gameObject.transform.position.y+0.2f,"time",0.2f,"easetype",iTween.EaseType.linear));
			danhsach.Add(g);
			yield return new WaitForSeconds(0.2f);
		}
		     
		// This extra wait lets the last copy finish rising. The whole show lasts 0.2 times
		// (count+1) seconds, so three entries take 0.8 seconds.
		yield return new WaitForSeconds(0.2f);
		     for(int i1=0;i1<danhsach.Count;i1++)
		     {
				Destroy(danhsach[i1].gameObject);
		     }
        	Destroy(gameObject);
	 }
}
