/*
 * Runs a character on its own until it reaches a finish marker, then hands control to the Player
 * component. Update moves it along its local left axis at 3 units per second until stop is set.
 * FixedUpdate switches both child animators between jump and run clips from a ground check.
 * Collisions with "jumpt" objects launch it upward, and the "Finish" trigger ends the sequence.
 */
using UnityEngine;

public class AutoPlayer : MonoBehaviour
{
    private bool stop;
    private Animator dau;
    private Animator chan;
    private int count;
    // Use this for initialization
    void Start ()
    {
        stop = false;
        // Child 0 and child 1 must both carry an Animator; the two are always switched together.
        dau = transform.GetChild(0).GetComponent<Animator>();
        chan = transform.GetChild(1).GetComponent<Animator>();
        dau.Play("CamSungChay");
        chan.Play("Chay");

	}

    void Update()
    {
        if(!stop)
        {
            transform.Translate(Vector3.left * 3 * Time.deltaTime);
            
        }
    }

    private void FixedUpdate()
    {
        // The mask 1 << 13 checks only layer 13 in a 0.3 radius around child 2. Null means nothing
        // is under it, so the jump clips play. This runs every physics step.
        if (Physics2D.OverlapCircle(transform.GetChild(2).position, 0.3f, 1 << 13) == null)
        {
            dau.Play("Nhay");
            chan.Play("Nhay");
        }
        else
        {
            dau.Play("CamSungChay");
            chan.Play("Chay");
        }
    }

    private void OnCollisionEnter2D(Collision2D coli)
    {
        if(coli.gameObject.tag == "jumpt")
        {
            // The first jump object launches it at 6 up and every later one at 11. Each object is
            // destroyed on contact, so it counts only once.
            if(count == 0)
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.up * 6;
                count++;
                Destroy(coli.gameObject);
            }
            else
            {
                GetComponent<Rigidbody2D>().velocity = Vector2.up * 11;
                count++;
                Destroy(coli.gameObject);

            }
        }
    }

    private void OnTriggerEnter2D(Collider2D coli)
    {
        if(coli.gameObject.tag == "Finish")
        {
            stop = true;
            Destroy(coli.gameObject);
            GetComponent<Player>().enabled = true;
            // Removing this component after enabling Player means the two never drive the
            // character together.
            Destroy(GetComponent<AutoPlayer>());
        }
    }
}
