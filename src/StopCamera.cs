/*
 * When the Player enters, this trigger sets mv.stop, activates XeTank and destroys itself, so it
 * fires only once.
 */
using UnityEngine;

public class StopCamera : MonoBehaviour 
{
	public MoveCamera mv;
	public GameObject XeTank;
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
			mv.stop=true;
			XeTank.SetActive(true);
			Destroy(gameObject);
		}
	}
}
