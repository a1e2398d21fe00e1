/*
 * Rolls a bomb toward the player and blows it up on contact. Start picks the direction once from
 * which side of the player it spawned on. FixedUpdate makes the body kinematic while a point under
 * child 0 touches layer 13. Touching the player or a "Dan" bullet spawns the "No" prefab.
 */
using UnityEngine;

public class BomLan : MonoBehaviour {
    private HandleSound hd;
    private GameObject player;
    private int spedd;

    
	// Use this for initialization
	void Start ()
    {
        // Needs an object tagged "Player" to exist when this starts.
        player = GameObject.FindGameObjectWithTag("Player");
        if(transform.position.x > player.transform.position.x)
        {
            // Update moves along local left times spedd. A bomb right of the player gets 3 and
            // rolls left, while one on the left gets -3 and rolls right, so both head toward the
            // player.
            spedd = 3;
        }
        else
        {
            spedd = -3;
        }

       
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.Translate(Vector3.left * spedd * Time.deltaTime);
        
        
    }
    private void FixedUpdate()
    {
        // A zero direction with zero distance tests only the single point at child 0 against layer
        // 13.
        RaycastHit2D hit = Physics2D.Raycast(transform.GetChild(0).position, Vector2.zero , 0,(1 << 13));
        if(hit.collider != null)
        {
            GetComponent<Rigidbody2D>().isKinematic = true;
        }
        else
        {
            GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }

    private void OnBecameInvisible()
    {
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D coli)
    {
        if (coli.gameObject.tag == "Player" || coli.gameObject.tag == "Dan")
        {
            // Destroy takes effect at the end of the frame, so transform.position is still valid
            // for the Instantiate that follows.
            Destroy(gameObject);
            Instantiate(Resources.Load("No"), transform.position, Quaternion.identity);
            if (PlayerPrefs.GetInt("sound") == 0)
            {
            }
        }
    }
}
