/*
 * Runs a shot that flies horizontally at 5 units per second toward the side the player was on at
 * spawn. It plays the fire sound if sound is on. It is destroyed on leaving the view or on hitting
 * the player or the ground.
 */
using UnityEngine;

public class SungLuc : MonoBehaviour {
    private GameObject player;
    private float speed;
    private HandleSound hd;

	// Use this for initialization
	void Start ()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        if (transform.position.x < player.transform.position.x)
        {
            // Update moves along local left times speed. A shot left of the player gets -5 and
            // flies right, and one on the right gets 5 and flies left.
            speed = -5;
        }
        else
        {
            speed = 5;
        }

        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
        if(PlayerPrefs.GetInt("sound") == 0)
        {
            hd.ControllEnemy(SoundEnemy.Fire);
        }
	}

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update () {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
	}

    private void OnTriggerEnter2D(Collider2D coli)
    {
        if(coli.gameObject.tag == "Player" || coli.gameObject.tag == "ground")
        {
            Destroy(gameObject);
        }
    }
}
