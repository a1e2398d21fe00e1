/*
 * Walks left at speed 5 and casts a one-unit ray ahead into layer 8 (mask 256 is 1 << 8). On a hit
 * it stops and plays the turn animation, and DoneRotate then flips it and restores its speed. A
 * Dan43, Dan22 or Player contact kills it. It is destroyed on leaving view once it has been seen,
 * or through ClearCrep.
 */
using UnityEngine;

public class Crep : MonoBehaviour 
{
	private float speed;
	private bool isDie;
	private SoundControll sc;
	private bool isRotate;
	private bool del;
	void Start () 
	{
		speed=5;
		sc=FindObjectOfType(typeof(SoundControll)) as SoundControll;
	}

	void Update () 
	{
		if(!isDie)
		transform.Translate(Vector3.left*speed*Time.deltaTime);
	}
	void FixedUpdate()
	{
		// isRotate is never reset, so the turn happens at most once.
		if(!isRotate)
		{
			if(Physics2D.Raycast(transform.position,Vector2.left,1,256).collider!=null)
			{
				speed=0;
				GetComponent<Animator>().Play("RotateCrep");
				isRotate=true;
			}
		}
	}
	void DoneRotate()
	{
		// Translate works in local space by default, so after this 180 degree y turn the same
		// Vector3.left step in Update carries the creature to the right.
		transform.eulerAngles=new Vector3(0,180,0);
		GetComponent<Animator>().Play ("Crep");
		speed=5;
	}
	void OnBecameInvisible()
	{
		if(del)
		Destroy(gameObject);
	}
	void OnBecameVisible()
	{
		if(PlayerPrefs.GetInt("sound")==0)
		{
			sc.PlaySoundEnemy(soundEnem.crepVisible);
		}
		// This marks that the creature has been seen, so OnBecameInvisible destroys it only after
		// it has left the view.
		del=true;
	}
	void ClearCrep()
	{
		Destroy(gameObject);
	}
	void OnTriggerEnter2D(Collider2D coli)
	{
		if(coli.gameObject.tag=="Dan43" || coli.gameObject.CompareTag("Player") || coli.gameObject.CompareTag("Dan22"))
		{
			isDie=true;
			GetComponent<PolygonCollider2D>().enabled=false;
			GetComponent<Animator>().Play("CrepNo");
			if(PlayerPrefs.GetInt("sound")==0)
			{
				sc.PlaySoundEnemy(soundEnem.crepDie);
			}
		}
	}
}
