/*
 * Scrolls the material's texture sideways at 0.1 per second since the level loaded, wrapped into 0
 * to 1, so 12.5 seconds gives 0.25.
 */
using UnityEngine;

public class MoveBackGround : MonoBehaviour 
{
	private float speed;
	void Start () 
	{
		speed=0.1f;
	}
	
	void Update () 
	{
		Vector2 off=new Vector2(Mathf.Repeat((Time.timeSinceLevelLoad*speed),1),0);
		GetComponent<Renderer>().material.mainTextureOffset=off;
	}
}
