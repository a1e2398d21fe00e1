/*
 * Projectile sent along its local right at 10 units per second. On hitting ground, enemy, biker or
 * tank it halts and plays "DanNo". It is removed when it leaves every camera's view or when Huy
 * runs.
 */
using UnityEngine;

public class B53 : MonoBehaviour {
    private Animator anim;
    private HandleSound hd;
    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();

        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
        
		GetComponent<Rigidbody2D> ().velocity =  transform.right * 10;

    }
    void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D coli)
    {
        if (coli.gameObject.tag == "ground" || coli.gameObject.tag == "enemy" || coli.gameObject.tag == "biker" || coli.gameObject.tag == "tank")
        {
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.OtherSounds(OtherSound.Coli);
            }
            anim.Play("DanNo");
            // Zeroing velocity holds it at the hit point while the animation plays.
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        }
    }
    void Huy()
    {

        Destroy(gameObject);
    }
}
