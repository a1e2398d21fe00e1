/*
 * Firing routines for a head that shares ammo counters on hc with a Text display: SocLo fires one
 * rocket, BangChiu three bullets, and FireUp either a rocket or three bullets straight up,
 * depending on pl.Soc.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Head2 : MonoBehaviour
{
    public GameObject Rocket;
    public GameObject Dan;
    public Transform pointFire;
    public Transform pointFireUp;
    public PlayerLonggun pl;
    public HandleCollision hc;
    HandleSound hd;
    public Text slDan;
    // Use this for initialization
    void Start()
    {
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator SocLo()
    {
        // Post-decrement shows the count before the shot: with Dan22 at 5 the text reads x5 and
        // Dan22 becomes 4.
        slDan.text = "x" + hc.Dan22--;
        // A parent turned 180 about y gets rotation 0, otherwise 180, so the rocket faces the way
        // the body faces.
        Object.Instantiate(Rocket, pointFire.position, Quaternion.Euler(0, (transform.parent.eulerAngles.y == 180) ? 0 : 180, 0));
        yield return new WaitForSeconds(0.2f);
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            hd.ControllPlayer(SoundPlayer.SocRo);
        }
    }

    IEnumerator BangChiu()
    {

        for (int i = 0; i < 3; i++)
        {
            slDan.text = "x" + hc.Dan31--;
            GameObject z = Instantiate(Dan, pointFire.position, Quaternion.Euler(0, (transform.parent.eulerAngles.y == 180) ? 0 : 180, 0)) as GameObject;
            // transform.right follows the spawn rotation, so a y of 180 sends the bullet toward
            // negative x at 10 units per second.
            z.GetComponent<Rigidbody2D>().velocity = z.transform.right * 10;
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllPlayer(SoundPlayer.Dan43);
            }
            yield return new WaitForSeconds(0.15f);
        }

    }


    IEnumerator FireUp()
    {
        if (pl.Soc == true)
        {
            slDan.text = "x" + hc.Dan22--;
            // A z rotation of 90 makes transform.right point up, which also aims the bullets in
            // the else branch.
            Instantiate(Rocket, pointFireUp.position, Quaternion.Euler(0, 0, 90));
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllPlayer(SoundPlayer.SocRo);
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                slDan.text = "x" + hc.Dan31--;
                GameObject z = Instantiate(Dan, pointFireUp.position, Quaternion.Euler(0, 0, 90)) as GameObject;
                z.GetComponent<Rigidbody2D>().velocity = z.transform.right * 10;
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllPlayer(SoundPlayer.Dan43);
                }
                yield return new WaitForSeconds(0.15f);
            }
        }
    }
}
