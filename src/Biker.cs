/*
 * Controls a ground enemy that waits off screen, then rides along its local left axis at 5 units
 * per second once it has been seen. It loses health from player projectiles by tag. At zero it
 * plays a death sound and the "XeNo1" clip, and it stops moving. Clear destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Biker : MonoBehaviour {
    private bool isDie;
    private float speed;
    private float hp;
    private HandleSound hd;
	// Use this for initialization
	void Start () {
        speed = 5f;
        // isDie starts true and also means "not yet active". Until it becomes visible, Update
        // won't move it and OnBecameInvisible won't destroy it.
        isDie = true;
        hp = 10f;
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            GetComponent<AudioSource>().enabled = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!isDie)
        {
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }
    }

    void OnBecameVisible()
    {
        isDie = false;
        // A "sound" pref of 0 means sound is on, so the AudioSource follows that setting each time
        // the enemy comes into view.
        GetComponent<AudioSource>().enabled = PlayerPrefs.GetInt("sound") == 0;
    }

    private void OnBecameInvisible()
    {
        // Only an enemy that is still alive is removed when it leaves the view. A dead one stays
        // for its death clip.
        if(!isDie)
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D coli)
    {
        // Damage per tag: lux 20, Dan 2, Dan43 3, Dan22 20. Starting from 10 hp, one lux or Dan22
        // hit kills it, and five Dan hits take it from 10 to 0.
        switch(coli.gameObject.tag)
        {
            case "lux":
                hp -= 20;
                StartCoroutine(NhapNhay());
                break;

            case "Dan":
                hp -= 2;
                StartCoroutine(NhapNhay());
                break;
            case "Dan43":
                hp -= 3;
                StartCoroutine(NhapNhay());
                break;
            case "Dan22":
                hp -= 20;
                StartCoroutine(NhapNhay());
                break;
        }
        // Checked after every trigger until it dies, so the death sound and clip play once.
        if(hp <= 0 && !isDie)
        {
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllEnemy(SoundEnemy.TankNo);
            }
            // Setting isDie stops movement and keeps OnBecameInvisible from destroying it while
            // the death clip plays.
            isDie = true;
            GetComponent<Animator>().Play("XeNo1");
        }
    }

    private IEnumerator NhapNhay()
    {
        // Each hit starts its own 0.5 second flash to 0.7 alpha. Overlapping hits each restore
        // full alpha when their own wait ends.
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.7f);
        yield return new WaitForSeconds(0.5f);
        GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);

    }

    void Clear()
    {
        Destroy(gameObject);
    }
}
