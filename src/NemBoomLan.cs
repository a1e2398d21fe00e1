/*
 * Enemy that starts its "BomLan" throw loop the first time the player comes within 10 units
 * horizontally, turns toward the player and slashes on contact. Hits from "Dan", "DaoPlayer" or
 * "lux" set isDie, play a death animation and sound, end the throw loop and block the slash.
 * FixedUpdate keeps the body kinematic while child 1 overlaps a layer 13 collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class NemBoomLan : MonoBehaviour {
    private GameObject player;
    private Animator anim;
    private HandleSound hd;
    private bool dichuyen = true;
    private bool isNear;
    private bool isDie;
    private bool wait = true;

    // Use this for initialization
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }

    // Update is called once per frame
    void Update()
    {
        // isNear latches, so the loop starts once and never again, even if the player leaves and
        // returns.
        if (Mathf.Abs(transform.position.x - player.transform.position.x) < 10 && !isNear)
        {
            StartCoroutine("NemBoom");
            isNear = true;
        }

        // The 0.5 margin leaves a band. With the player 0.3 to the right neither branch runs, so
        // it keeps its previous facing.
        if (player.transform.position.x - transform.position.x > 0.5f)
        {
            transform.rotation = new Quaternion(0, 180, 0, 0);
        }
        else
        if (player.transform.position.x < transform.position.x)
        {
            transform.rotation = Quaternion.identity;
        }
    }
    void FixedUpdate()
    {
        if (Physics2D.Raycast(transform.GetChild(1).position, Vector2.down, 0, 1 << 13).collider != null)
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
        else
        {
            GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }
    IEnumerator NemBoom()
    {
        if (wait)
        {
            // Only the first run waits 0 to 6 s. Later rounds play "NemLuuDan" at once, wait 0 to
            // 6.5 s and restart by name.
            yield return new WaitForSeconds(Random.Range(0f, 6f));
            wait = false;
        }
        if (!isDie)
        {
            anim.Play("NemLuuDan");
            yield return new WaitForSeconds(Random.Range(0f, 6.5f));
            StartCoroutine("NemBoom");
        }
    }
    void Throw()
    {
        // The spawn point keeps the enemy's z and is offset right and up whichever way it faces.
        Vector3 pos = new Vector3(transform.position.x + 0.3f, transform.position.y + 0.3f, transform.position.z);
        Instantiate(Resources.Load("BomLan"), pos, Quaternion.identity);
    }
    IEnumerator NhapNhay()
    {
        // Four 0.3 s waits, so it blinks for 1.2 s and ends at half alpha before removal.
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
        yield return new WaitForSeconds(0.3f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);


        yield return new WaitForSeconds(0.3f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
        yield return new WaitForSeconds(0.3f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(0.3f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
        Destroy(gameObject);
    }
    /// <summary>
    /// Clears dichuyen one second after it is started.
    /// </summary>
    IEnumerator w()
    {
        yield return new WaitForSeconds(1f);
        dichuyen = false;
    }
    void OnTriggerEnter2D(Collider2D coli)
    {
        // The isDie check sends a touch on a dead enemy past this branch. No other branch matches
        // Player, so nothing happens.
        if (coli.gameObject.tag == "Player" && !isDie)
        {

            StartCoroutine("ChoChem");
        }
        else
        if (coli.gameObject.tag == "Dan")
        {
            isDie = true;
            // Removing the bullet keeps it from hitting anything else.
            Destroy(coli.gameObject);

            anim.Play("Chet1");
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllEnemy(SoundEnemy.Die);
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
                hd.ControllEnemy(SoundEnemy.Die1);
            }

        }
    }
    IEnumerator ChoChem()
    {
        anim.Play("DungNhin");
        yield return new WaitForSeconds(0.2f);
        // Checked again after the 0.2 s pause, so a kill during the wait cancels the slash.
        if (!isDie)
            anim.Play("ChemDao");
    }
}
