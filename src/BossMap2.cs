/*
 * Places the object at x -30, and after a 1.5 second delay slides it linearly to x -7.8 over 2
 * seconds.
 */
using UnityEngine;

public class BossMap2 : MonoBehaviour 
{
	void Start () 
	{
		transform.position=new Vector3(-30,-2,-5);
		iTween.MoveTo(gameObject,iTween.Hash("x",-7.8f,"time",2,"delay",1.5f,"easetype",iTween.EaseType.linear));
	}
	void Update () 
	{
		
	}
}
