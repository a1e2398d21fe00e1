/*
 * Moves the biker left at 3 units per second until its Count of 4 is used up. Then it stops, turns
 * off its collider, plays the explosion animation and may play a sound. It is destroyed on leaving
 * view, but only after it has been seen at least once. Clear destroys it directly.
 */
using UnityEngine;

public class BikerMap2 : MonoBehaviour 
{
	private bool isDie;
	private int Count;
	private SoundControll sc;
	private bool Done;
	void Start () 
	{
		Count=4;
		sc=FindObjectOfType(typeof(SoundControll)) as SoundControll;
	}
	
	void Update () 
	{
		if(!isDie)
		transform.Translate(Vector3.left*3*Time.deltaTime);
	}
	void OnTriggerEnter2D(Collider2D coli)
	{
		if(coli.gameObject.CompareTag("Player"))
		{
			// Subtracting Count from itself sets it to zero, so one Player contact kills the biker
			// outright.
			Count-=Count;
		}
		else if(coli.gameObject.CompareTag("Dan43"))
		{
			Count--;
		}
		else if(coli.gameObject.CompareTag("Dan22"))
		{
			Count-=2;
		}
		if(Count<=0)
		{
			isDie=true;
			GetComponent<PolygonCollider2D>().enabled=false;
			GetComponent<Animator>().Play("MayBayNo");
			// PlayerPrefs.GetInt returns 0 when the key was never saved, so the sound plays by
			// default.
			if(PlayerPrefs.GetInt("sound")==0)
			{
				sc.PlaySoundEnemy(soundEnem.bikerDie);
			}
		}
	}
	void OnBecameInvisible()
	{
		if(Done)
		Destroy(gameObject);
	}
	void OnBecameVisible()
	{
		// Without this flag, a biker spawned off screen would be destroyed before it ever came
		// into view.
		Done=true;
	}
	void Clear()
	{
		Destroy(gameObject);
	}
}
