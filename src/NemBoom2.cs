/*
 * Enemy that faces the player, throws on a random timer while on screen, and dies from "Dan",
 * "DaoPlayer" or "lux" contact with a matching animation and sound. isDie doubles as the
 * off-screen flag. Becoming invisible sets it, which ends the throw loop at its next check;
 * becoming visible clears it and restarts the loop. It removes itself once the camera is more than
 * 9 units to its right.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NemBoom2 : MonoBehaviour {
    private Animator anim;
    private GameObject player;
    private HandleSound hd;
    private bool dichuyen;
    private bool isNear;
    private bool isDie;
    private float speed;
    private bool chay;
    private bool wait = true;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player");
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
	}
	
	// Update is called once per frame
	void Update () {
		// Facing changes only while isDie is false, so a dead or off-screen soldier keeps its last
		// pose. An equal x changes nothing.
		if(player.transform.position.x > transform.position.x && !isDie)
        {
            transform.rotation = new Quaternion(0, 180, 0, 0);
        }
        else
        if (player.transform.position.x < transform.position.x && !isDie)
        {
            transform.rotation = Quaternion.identity;
        }
        if(Camera.main.transform.position.x - transform.position.x > 9)
        {
            Destroy(gameObject);
        }
	}
    void FixedUpdate()
    {
        // A zero-length cast reports only a layer 13 collider overlapping the child's point. While
        // one is there the body is kinematic, so gravity stops acting. This needs at least three
        // children.
        if (Physics2D.Raycast(transform.GetChild(2).position, Vector2.down, 0, 1 << 13).collider != null)
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
        else
        {
            GetComponent<Rigidbody2D>().isKinematic = false;
        }
        // speed is 0 while child 1 overlaps layer 13 and 1.5 otherwise.
        if (Physics2D.Raycast(transform.GetChild(1).position, Vector2.left, 0, 1 << 13).collider != null)
        {
            speed = 0;
        }
        else
        {
            speed = 1.5f;
        }
    }
    void OnBecameVisible()
    {
        isDie = false;
        // Every time the soldier becomes visible the throw loop starts afresh, in place of one
        // still waiting.
        StopCoroutine("NemBoom");
        StartCoroutine("NemBoom");
    }
    void OnBecameInvisible()
    {
        isDie = true;
    }
    void Throw()
    {
        // The offset is fixed to the right and up, whichever way it faces.
        Vector3 pos = new Vector3(transform.position.x + 0.55f, transform.position.y + 0.5f, 0);
        Instantiate(Resources.Load("Boom2"), pos, Quaternion.identity);
    }
    IEnumerator NemBoom()
    {
        // Only the first run waits 0 to 5.5 s. wait stays false after that, including on restarts
        // from OnBecameVisible.
        if (wait)
        {
            yield return new WaitForSeconds(Random.Range(0f, 5.5f));

            wait = false;
        }
        if (!isDie && !chay)
        {
            anim.Play("NemLuuDan");
            // Each throw is followed by a 0 to 10 s wait. The chain then restarts by name, so
            // StopCoroutine("NemBoom") can end it.
            yield return new WaitForSeconds(Random.Range(0f, 10f));
            StartCoroutine("NemBoom");
        }
    }
    void OnTriggerEnter2D(Collider2D coli)
    {
        if (coli.gameObject.tag == "Player")
        {
        }
        else
        if (coli.gameObject.tag == "Dan")
        {
            isDie = true;
            // The bullet is removed so it cannot hit anything else.
            Destroy(coli.gameObject);

            anim.Play("Chet1");
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllEnemy(SoundEnemy.Die1);
            }
        }
        else
        if (coli.gameObject.tag == "DaoPlayer")
        {
            isDie = true;
            anim.Play("ChetDao");
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllPlayer(SoundPlayer.DapChao);
                hd.ControllEnemy(SoundEnemy.Die2);
            }
        }
        else
        if (coli.gameObject.tag == "lux")
        {
            isDie = true;
            anim.Play("ChetBoom");
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllEnemy(SoundEnemy.Die);
            }

        }
    }
    IEnumerator NhapNhay()
    {
        // Alternates half and full alpha every 0.2 s, ending at half, then removes the object
        // after 0.8 s in all.
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);


        yield return new WaitForSeconds(0.2f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(0.2f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
        Destroy(gameObject);
    }
    
}
