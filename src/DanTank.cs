using UnityEngine;

/// <summary>
/// Slides left at 5 units per second and is removed once it falls behind the camera or touches the
/// player.
/// </summary>
public class DanTank : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.left * 5 * Time.deltaTime);
        // More than 7 units left of the camera centre.
        if(transform.position.x < Camera.main.transform.position.x - 7)
        {
            Destroy(gameObject);
        }
	}

    private void OnTriggerEnter2D(Collider2D coli)
    {
        if(coli.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
