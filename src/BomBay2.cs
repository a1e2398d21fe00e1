/*
 * Launched once on start toward the player's x with a fixed upward speed of 5. On touching ground
 * or the player it plays Boom, drops its Rigidbody2D and shows "LuuDanNo", and huy removes it.
 */
using UnityEngine;

public class BomBay2 : MonoBehaviour {
    private GameObject player;
    private float dis;
    private Animator anim;
    private HandleSound hd;

    void Start () {

        anim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player");
        dis = Vector3.Distance(transform.position, player.transform.position);
        // m is its x offset from the player, so -m/1.5 points at the player. At x 10 with the
        // player at 4, m is 6 and vx is -4; a player to the right gives a positive vx.
        float m = transform.position.x - player.transform.position.x;
        GetComponent<Rigidbody2D>().velocity = new Vector2(-m/ 1.5f,  5);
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
        
        if (coli.gameObject.tag == "ground" || coli.gameObject.tag == "Player" || coli.gameObject.tag == "Player")
        {
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                hd.ControllEnemy(SoundEnemy.Boom);
            }
            Destroy(GetComponent<Rigidbody2D>());
            anim.Play("LuuDanNo");

        }

    }
    void huy()
    {
        Destroy(gameObject);
    }
    
}
