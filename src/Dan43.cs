/*
 * Runs a bullet that stops dead when it hits an enemy tag and turns on its Animator there. It also
 * plays the hit sound if sound is on. It is destroyed on leaving the view or when Huy is called.
 */
using UnityEngine;

public class Dan43 : MonoBehaviour {
    private HandleSound hd;
	// Use this for initialization
	void Start ()
    {
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;

    }
	
	// Update is called once per frame
	void Update () {
        
	}

    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }
    private void OnTriggerEnter2D(Collider2D coli)
    {
        switch (coli.gameObject.tag)
        {
            case "enemy":
            case "biker":
            case "BomRoi":
            case "tank":
            case "crep":
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.OtherSounds(OtherSound.Coli);
                }
                // Zeroing velocity keeps the bullet in place while its impact animation runs.
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                GetComponent<Animator>().enabled = true;
                break;

        }
    }
    void Huy()
    {
        Destroy(gameObject);
    }
}
