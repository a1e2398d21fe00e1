/*
 * Drives an aiming mode: while Vertical is held, the Horizontal axis becomes an angle that picks
 * matching gun and body sprites, turns the Rota pivot and shifts the object around the pl position
 * captured at Start. Fire1 launches a three-shot burst from point. Jump hands control back to the
 * Player component, the reverse of the switch Player makes on a check trigger.
 */
using System.Collections;
using UnityEngine;

public class Fire3Z : MonoBehaviour
{
    public Sprite[] gun;
    public Sprite[] player;
    public GameObject Gun3Z;
    public GameObject pl;
    public GameObject Rota;
    public GameObject point;
    /// <summary>
    /// Position of pl at Start; while Vertical is held, x is set from it, so it stays within one
    /// unit of this point.
    /// </summary>
    Vector3 v;
    Vector3 c;
    bool DelayFire;
    float acos;
    public bool saveGoc;
    int spr;
    public GameObject in1;
    HandleSound hd;
    void Start()
    {
        v = pl.transform.position;
        Rota.transform.eulerAngles = new Vector3(0, 0, 90);
        acos = 90f;
        // Index 9 matches the centred aim: Goc(0) is 90 degrees, and 90 / 10 = 9.
        spr = 9;
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }
    void Update()
    {
        transform.eulerAngles = c;
        transform.position = pl.transform.position;
        GetComponent<SpriteRenderer>().sprite = player[spr];
        if (CFInput.GetAxis("Vertical") != 0)
        {
            // Goc maps the axis range -1..1 to 180..0 degrees, so dividing by 10 gives indices 0
            // to 18; for example 0.5 gives 60 degrees and index 6.
            Gun3Z.GetComponent<SpriteRenderer>().sprite = gun[(int)Goc(CFInput.GetAxis("Horizontal")) / 10];
            GetComponent<SpriteRenderer>().sprite = player[(int)Goc(CFInput.GetAxis("Horizontal")) / 10];
            transform.position = new Vector3(v.x - CFInput.GetAxis("Horizontal"), v.y, 0);
            pl.transform.position = transform.position;
            if (Goc(CFInput.GetAxis("Horizontal")) > 90)
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
            else
            {
                transform.eulerAngles = new Vector3(0, 180, 0);
            }
            // Integer division snaps the pivot to 10-degree steps: 0.3 gives about 72.5 degrees,
            // cast to 72, then 7, then 70.
            Rota.transform.localEulerAngles = new Vector3(0, 0, (int)Goc(CFInput.GetAxis("Horizontal")) / 10 * 10);
            acos = (int)Goc(CFInput.GetAxis("Horizontal"));
            // Saved so the first line of Update keeps this facing on frames where Vertical is
            // zero.
            c = transform.eulerAngles;
            spr = (int)Goc(CFInput.GetAxis("Horizontal")) / 10;
        }
        if (CFInput.GetButtonDown("Fire1") && !DelayFire)
        {
            // DelayFire stays true until ZFire finishes its three shots, so presses during a burst
            // are ignored.
            StartCoroutine("ZFire");
            DelayFire = true;
        }
        if (CFInput.GetButtonDown("Jump"))
        {
            GetComponent<SpriteRenderer>().enabled = false;
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            GetComponent<Rigidbody2D>().gravityScale = 2f;
            GetComponent<Rigidbody2D>().velocity = Vector2.up * 10;
            GetComponent<Fire3Z>().enabled = false;
            in1.SetActive(true);
            GetComponent<Player>().enabled = true;
        }
    }
    private void OnTriggerExit2D(Collider2D coli)
    {
        if (coli.gameObject.tag == "check")
        {
        }
    }
    float Goc(float x)
    {
        return Mathf.Acos(x)*Mathf.Rad2Deg;
    }
    IEnumerator ZFire()
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject z = Instantiate(Resources.Load("Bom"), point.transform.position, Quaternion.Euler(0, 0, acos)) as GameObject;
            // The direction runs from the pivot to the muzzle, so it follows the aim, and the
            // speed grows with their distance.
            z.GetComponent<Rigidbody2D>().velocity = (point.transform.position - Rota.transform.position) * 8f;
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllPlayer(SoundPlayer.Fire);
            }
            yield return new WaitForSeconds(0.1f);
        }
        DelayFire = false;
    }
}
