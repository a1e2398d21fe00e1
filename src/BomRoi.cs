/*
 * Runs a falling bomb that removes its whole parent once it drops below y -8. A hit from the
 * player or any player projectile tag makes it play the boom sound and the "XeNo" clip. The same
 * hit also swings Du to z 130 over 2 seconds. des removes only the sprite renderer and leaves the
 * object alive.
 */
using UnityEngine;

public class BomRoi : MonoBehaviour {
    public GameObject Du;
    private HandleSound hd;
	// Use this for initialization
	void Start ()
    {
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;

    }
	
	// Update is called once per frame
	void Update ()
    {
        if (transform.position.y < -8)
        {
            Destroy(transform.parent.gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D coli)
    {
        switch (coli.gameObject.tag)
        {
            case "Player":
            case "Dan":
            case "Dan43":
            case "Dan22":
            case "lux":
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllEnemy(SoundEnemy.Boom);
            }
            GetComponent<Animator>().Play("XeNo");
            // Turning the collider off stops further triggers, so the explosion starts once.
            GetComponent<PolygonCollider2D>().enabled = false;
            iTween.RotateTo(Du, iTween.Hash("z",130,"time",2f, "easetype", iTween.EaseType.linear));
            break;

        }
    }

    void des()
    {
        Destroy(GetComponent<SpriteRenderer>());
    }
}
