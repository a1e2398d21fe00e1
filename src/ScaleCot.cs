/*
 * Sinks this object at 1 unit per second while the player touches it, and stops it when the player
 * leaves.
 */
using UnityEngine;

public class ScaleCot : MonoBehaviour {

	// Use this for initialization
    private float speed;
	void Start () {
        speed = 0;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
	}


    private void OnCollisionEnter2D(Collision2D coli)
    {
        if(coli.gameObject.tag == "Player")
        {
            speed = 1;
        }
    }

    private void OnCollisionExit2D(Collision2D coli)
    {
        if(coli.gameObject.tag == "Player")
        {
            speed = 0;
        }
    }
}
