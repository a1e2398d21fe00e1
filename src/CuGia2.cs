/*
 * Character freed by a hit tagged lux, Dan, Dan22 or Dan43 (plays "Thoat2") or by a "DaoPlayer"
 * touch (plays "Thoat"). Either way Thoat is set and it is retagged "water". After Di sets DiLai
 * it paces at 1 unit per second, and a player touch plays "Item". HoangSo switches it to a 3 unit
 * per second leftward run that never removes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CuGia2 : MonoBehaviour {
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
        Thoat = false;
        DiLai = false;
        stop = false;
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }
	
	// Update is called once per frame
	void Update () {
        if (DiLai && !stop)
        {
            // Local-space Translate, so each 180 turn from Di reverses the direction of travel.
            transform.Translate(Vector3.left * 1 * Time.deltaTime);
        }
        if (fraid)
        {
            transform.Translate(Vector3.left * 3 * Time.deltaTime);
        }
    }
    void OnTriggerEnter2D(Collider2D coli)
    {
        if (coli.gameObject.tag == "lux" || coli.gameObject.tag == "Dan" || coli.gameObject.tag == "Dan22" || coli.gameObject.tag == "Dan43")
        {
            // Once Di has set DiLai, hits no longer free it again.
            if (!DiLai)
            {
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.OtherSounds(OtherSound.Coli);
                }
                    Thoat = true;
                anim.Play("Thoat2");
                gameObject.tag = "water";
            }
        }
        else
        if (coli.gameObject.tag == "Player")
        {
            // Needs both flags, freed and walking; DiLai is set only inside Di.
            if (Thoat && DiLai)
            {
                // Disabling the collider and setting stop prevents a second pickup and ends the Di
                // loop at its next round.
                GetComponent<BoxCollider2D>().enabled = false;
                stop = true;
                anim.Play("Item");
            }
        }
        else
        if (coli.gameObject.tag == "DaoPlayer")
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
        // The item appears half a unit below the character, at z 0.
        Vector3 pos = new Vector3(transform.position.x, transform.position.y - 0.5f, 0);
        Instantiate(item, pos, Quaternion.identity);
    }
}
