/*
 * Holds the texture offset still for 10 seconds, then scrolls it at 0.2 times Time.time, so at the
 * switch the offset starts at about 2.
 */
using UnityEngine;
public class ScrollBg : MonoBehaviour 
{
	private float speed;
	void Start () 
	{
		speed=0;
		Invoke("run",10);
	}
	void Update () 
	{
		Vector2 off=new Vector2(Time.time*speed,0);
		GetComponent<Renderer>().material.mainTextureOffset=off;
	}
	void run()
	{
		speed=0.2f;
	}
}
