using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Tank that holds the camera, fires and spawns troops once it becomes visible, and ends the
/// camera hold when destroyed.
/// </summary>
public class XeTank : MonoBehaviour {
    public int helth;
    private Animator anim;
    public CameraFollow cmr;
    private HandleSound hd;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }
    void fire()
    {
        // The shell spawns to the left of the tank, so the tank is assumed to face left.
        Vector3 pos =new Vector3(transform.position.x -1.35f, transform.position.y + 0.4f, 0);
        Instantiate(Resources.Load("DanTank"), pos, Quaternion.identity);
    }
    // Update is called once per frame
    void Update () {

	}
    void OnBecameVisible()
    {
        // The first shot comes after 2 seconds, then one every 2.5 seconds; each time it becomes
        // visible the repeat and the spawn loop start afresh.
        CancelInvoke("fire");
        StopCoroutine("Spawn");
        InvokeRepeating("fire",2, 2.5f);
        cmr.stop = true;
        StartCoroutine("Spawn");
    }
    IEnumerator Spawn()
    {
        // Troops spawn 20 units behind and 5 ahead at a fixed height of 3; the loop has no end of
        // its own.
        Vector3 pos = new Vector3(transform.position.x - 20, 3f, 0);
        Vector3 pos1 = new Vector3(transform.position.x + 5, 3f, 0);
        Instantiate(Resources.Load("ChayChem"), pos, Quaternion.identity);
        Instantiate(Resources.Load("ChayChem"), pos1, Quaternion.identity);
        yield return new WaitForSeconds(Random.Range(0f, 15f));
        StartCoroutine("Spawn");
    }
    
    void OnTriggerEnter2D(Collider2D coli)
    {
        if (coli.gameObject.tag == "Dan")
        {
            Destroy(coli.gameObject);
            StartCoroutine("ChangeColor");
            // Bullet hits count only when helth reaches exactly 0, so it must start at a multiple
            // of 5.
            helth -= 5;
            if(helth == 0)
            {
                // Clearing cmr.stop lets the camera move on after the tank is destroyed.
                cmr.stop = false;
                anim.Play("TankNo");
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllEnemy(SoundEnemy.TankNo);
                }
            }
        }   
     }
    void OnCollisionEnter2D(Collision2D coli)
    {
        if (coli.gameObject.tag == "lux")
        {
            // Explosions deal 10 and check with <= 0, so they cannot overshoot the way the exact
            // bullet check can.
            helth -= 10;
            if(helth <= 0)
            {
                cmr.stop = false;
                anim.Play("TankNo");
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllEnemy(SoundEnemy.TankNo);
                }
            }
        }
    }


    IEnumerator ChangeColor()
    {
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 0.5f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
    }
    /// <summary>
    /// No is called from the TankNo animation.
    /// </summary>
    void No()
    {
        Destroy(gameObject);
    }
}
