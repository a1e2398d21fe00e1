/*
 * Launched once on start with a velocity from its distance to the player, playing BomRoi when
 * sound is on. On touching ground, the player or "Dan" it plays Boom, drops its Rigidbody2D and
 * shows "LuuDanNo". Its upward speed is 4 lower than BomBay's.
 */
using UnityEngine;

public class BomBay1 : MonoBehaviour {
    private GameObject player;
    private float dis;
    private Animator anim;
    private HandleSound hd;
    void Start () {
        anim = GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player");
        dis = Vector3.Distance(transform.position, player.transform.position);

        // dis 3 gives velocity (-3, -2), already heading down; dis 8 gives a 2.5 and (-5.5, 3).
        // Horizontal speed never exceeds 5.5.
        float a = 0;
        if (dis > 5.5f)
        {
            a = dis - 5.5f;
        }
       
        GetComponent<Rigidbody2D>().velocity = new Vector2(-dis +a, dis-5);
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            hd.OtherSounds(OtherSound.BomRoi);
        }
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
                hd.ControllEnemy(SoundEnemy.Boom);
            }
            // Dropping the body stops motion at the impact point for the animation.
            Destroy(GetComponent<Rigidbody2D>());
            anim.Play("LuuDanNo");
           
        }
    }
    void huy()
    {
        Destroy(gameObject);
    }
    
}
