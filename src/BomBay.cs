/*
 * Launched once on start with a velocity worked out from its distance to the player. On touching
 * ground, the player or "Dan" it drops its Rigidbody2D and plays "LuuDanNo", and huy removes it.
 */
using UnityEngine;

public class BomBay : MonoBehaviour {
    private GameObject player;
    private float dis;
    private Animator anim;
    private HandleSound hd;
    void Start () {
        anim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player");
        dis = Vector3.Distance(transform.position, player.transform.position);
        // a caps the horizontal speed. dis 3 gives a 0 and velocity (-3, 2); dis 8 gives a 2.5 and
        // velocity (-5.5, 7). The x part is negative whichever side the player is on.
        float a = 0;
        if(dis > 5.5f)
        {
            a = dis - 5.5f;
        }
       
        GetComponent<Rigidbody2D>().velocity = new Vector2(-dis + a,  dis-1);
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnBecameInvisible()
    {
        
    }
    void OnTriggerEnter2D(Collider2D coli)
    {
        if(coli.gameObject.tag == "ground" || coli.gameObject.tag == "Player" || coli.gameObject.tag == "Dan")
        {
            if (PlayerPrefs.GetInt("sound") == 0)
            {
            }
            // Without a Rigidbody2D it no longer moves, so the animation stays where it hit.
            Destroy(GetComponent<Rigidbody2D>());
            anim.Play("LuuDanNo");
        }
    }
    void huy()
    {
        Destroy(gameObject);
    }
    
}
