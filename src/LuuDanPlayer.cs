/*
 * A thrown bomb that explodes, spawning the No2 prefab from Resources and playing a sound before
 * destroying itself, either on its second physical collision or at once when its trigger meets one
 * of the listed tags.
 */
using UnityEngine;

public class LuuDanPlayer : MonoBehaviour
{
    int nay;
    HandleSound hd;
    void Start()

    {
        // Allows one bounce: the first collision brings nay to 1, the second to 0 and detonates.
        nay = 2;
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D coli)
    {
        nay--;
        if (nay <= 0)
        {
            Instantiate(Resources.Load("No2"), transform.position, Quaternion.identity);
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllPlayer(SoundPlayer.NemBom);
            }
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D coli)
    {
        switch (coli.gameObject.tag)
        {
            case "enemy":
            case "Trap":
            case "BomRoi":
            case "tank":
            case "biker":
                // Velocity is cleared because Destroy only takes effect at the end of the frame.
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                Instantiate(Resources.Load("No2"), transform.position, Quaternion.identity);
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllPlayer(SoundPlayer.NemBom);
                }
                Destroy(gameObject);
                break;
        }
    }
}
