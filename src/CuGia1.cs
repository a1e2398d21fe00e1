/*
 * Character that calls out at random until a hit tagged lux, Dan, Dan22 or Dan43, or a "DaoPlayer"
 * touch, frees it: it sets Thoat, plays "Thoat" and is retagged "water". Once Di has set DiLai it
 * paces, and a player touch plays "Item". HoangSo sends it running left until it is removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CuGia1 : MonoBehaviour {
    private Animator anim;
    private bool Thoat;
    private bool DiLai;
    private bool stop;
    private bool fraid;
    public GameObject item;
    private HandleSound hd;
    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        
        StartCoroutine(KeuCuu());
        Thoat = false;
        DiLai = false;
        stop = false;
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }
    void OnBecameVisibble()
    {
        
    }
    /// <summary>
    /// Waits 1 to 3.5 s, then plays "Alo" or "ImHere" at even odds (the int range 0..2 yields 0 or
    /// 1) and restarts itself. Once Thoat is set, the chain ends after the pending wait.
    /// </summary>
    IEnumerator KeuCuu()
    {
        yield return new WaitForSeconds(Random.Range(1f, 3.5f));
        if(!Thoat)
        {
            string s = "";
            if (Random.Range(0, 2) > 0)
                s = "Alo";
            else
                s = "ImHere";
            anim.Play(s);
            StartCoroutine(KeuCuu());
        }
    }
    // Update is called once per frame
    void Update () {
        if (DiLai && !stop)
        {
            // Translate works in local space, so after Di turns it 180 about y the same call moves
            // it right, which gives back-and-forth pacing.
            transform.Translate(Vector3.left * 2 * Time.deltaTime);
        }
        if (fraid)
        {
            
            transform.Translate(Vector3.left * 7 * Time.deltaTime);
            // Removed once it is more than 10 units from the camera horizontally, on either side.
            if(Mathf.Abs( transform.position.x - Camera.main.transform.position.x )> 10)
            {
                Destroy(gameObject);
            }
        }
	}
    void OnTriggerEnter2D(Collider2D coli)
    {
        if(coli.gameObject.tag == "lux" || coli.gameObject.tag == "Dan" || coli.gameObject.tag == "Dan22" || coli.gameObject.tag == "Dan43")
        {
            // The DiLai guard makes a character that is already walking ignore further hits.
            if (!DiLai) {

                Thoat = true;
                anim.Play("Thoat");
                gameObject.tag = "water";
            }
        }
        else
        if(coli.gameObject.tag == "Player")
        {
            if(Thoat && DiLai)
            {
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.OtherSounds(OtherSound.Coli);
                }
                // Disabling the collider stops further triggers, so the pickup branch runs once.
                GetComponent<BoxCollider2D>().enabled = false;
                stop = true;
                anim.Play("Item");
            }
        }
        else
        if(coli.gameObject.tag == "DaoPlayer")
        {
            if (!DiLai)
            {
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllPlayer(SoundPlayer.DapChao);
                }
                Thoat = true;
                anim.Play("Thoat");
                gameObject.tag = "water";
            }
        }
    }
    IEnumerator Di()
    {
        // DiLai is set before the stop check. Once stop is true, the chain ends at the next round,
        // after at most one more flip.
        DiLai = true;
        if (!stop)
        {
            yield return new WaitForSeconds(1);
            transform.eulerAngles = new Vector3(0, transform.eulerAngles.y == 0.0f ? 180 : 0, 0);
            StartCoroutine(Di());
        }
    }
    void HoangSo()
    {
        anim.Play("Fraid");
        fraid = true;
    }
    void SpawnItem()
    {
        Vector3 pos = new Vector3(transform.position.x, transform.position.y-0.5f, 0);
        Instantiate(item, pos, Quaternion.identity);
    }
}
