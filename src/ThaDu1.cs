/*
 * The enemy moves toward the player at 1.5 units per second and turns to face them. It picks a
 * sprite and a firing point from the angle down to the player, and may fire. A lux, Dan, Dan22,
 * Dan43 or DaoPlayer contact kills it. Death fades Du, retags it "water", turns on its Animator
 * and lets it fall at half gravity. Fram1 to Fram3 step its alpha down, and Frame0, Fram4 or
 * falling below y -10 destroys it.
 */
using UnityEngine;

public class ThaDu1 : MonoBehaviour 
{
	public Sprite[] arr;
	public Transform[] point;
	private bool isDie;
	private GameObject player;
	private float speed;
	public GameObject Du;
	public GameObject Dan;
	private HandleSound hd;
	void Start () 
	{
		isDie=false;
		player = GameObject.FindGameObjectWithTag("Player");
		speed=1.5f;
		hd=FindObjectOfType(typeof(HandleSound)) as HandleSound;
	}
	
	void Update () 
	{
		if(!isDie)
		{
			
			// Both branches move along local left. With the 180 degree turn, local left is world
			// right, so it moves right toward a player on the right, and left otherwise.
			if(transform.position.x < player.transform.position.x)
			{
				transform.eulerAngles = new Vector3(0, 180, 0);
				transform.Translate(Vector3.left * speed * Time.deltaTime);
			}
			else
			{
				transform.eulerAngles = new Vector3(0, 0, 0);
				transform.Translate(Vector3.left * speed * Time.deltaTime);
            }

            // Above 60 degrees picks index 0, 30 to 60 picks 1, 0 to 30 picks 2, and level or
            // below the player picks 3. The same index picks both the sprite and point, so point
            // needs at least four entries.
            if (Goc(player.transform.position,transform.position) > 60)
            {
                GetComponent<SpriteRenderer>().sprite = arr[0];
                Fire(0);
            }
            else if (Goc(player.transform.position, transform.position) > 30)
            {
                GetComponent<SpriteRenderer>().sprite = arr[1];
                Fire(1);
            }
            else if (Goc(player.transform.position, transform.position) > 0)
            {
                GetComponent<SpriteRenderer>().sprite = arr[2];
                Fire(2);
            }
            else
            {
                GetComponent<SpriteRenderer>().sprite = arr[3];
                Fire(3);
            }
        }
		// This check sits outside the isDie branch, so a dead body that falls past y -10 is
		// removed too.
		if(transform.position.y < -10)
			Destroy(gameObject);	
		
	}
    void Fire(int pos)
    {
        // 100 of 40000 values fire, so each frame has a 0.25 percent chance.
        int kq = Random.Range(0, 40000);
        if (kq < 100)
        {
            GameObject bullet = Instantiate(Dan, point[pos].position, Quaternion.identity) as GameObject;
            // The bullet flies along the line from the centre through the firing point at 5 times
            // that offset. For example, an offset of (-0.4,-0.3) gives a velocity of (-2,-1.5).
            bullet.GetComponent<Rigidbody2D>().velocity = (point[pos].position - transform.position) * 5;
        }
    }
    float Goc(Vector3 a,Vector3 b)
    {
        // This is b's height above a over their distance, so it is positive when this object is
        // above the player. At 4 above and 3 across it gives about 53.1 degrees, which picks index
        // 1. Coinciding points give NaN, so index 3 is chosen.
        float sin = (b.y - a.y) / Vector3.Distance(a, b);
        return (Mathf.Asin(sin) * Mathf.Rad2Deg);
    }

    void OnBecameVisible()
    {
    }
    void OnTriggerEnter2D(Collider2D coli)
	{
		switch (coli.gameObject.tag) 
		{
		// All five handled tags run the same death steps, and any other tag is ignored.
		case "lux":
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.ControllEnemy(SoundEnemy.Die);
			}
			isDie=true;
			iTween.ColorTo(Du,new Color(1,1,1,0),0.5f);
			gameObject.tag="water";
			GetComponent<Animator>().enabled=true;
			GetComponent<Rigidbody2D>().gravityScale=0.5f;
			break;
		case "Dan":
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.ControllEnemy(SoundEnemy.Die);
			}
			isDie=true;

			iTween.ColorTo(Du,new Color(1,1,1,0),0.5f);
			gameObject.tag="water";
			GetComponent<Animator>().enabled=true;
			GetComponent<Rigidbody2D>().gravityScale=0.5f;
			break;
		case "Dan22":
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.ControllEnemy(SoundEnemy.Die);
			}
			
			isDie=true;
			iTween.ColorTo(Du,new Color(1,1,1,0),0.5f);
			gameObject.tag="water";
			GetComponent<Animator>().enabled=true;
			GetComponent<Rigidbody2D>().gravityScale=0.5f;
			break;
		case "Dan43":
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.ControllEnemy(SoundEnemy.Die);
			}
			
			isDie=true;
			iTween.ColorTo(Du,new Color(1,1,1,0),0.5f);
			gameObject.tag="water";
			GetComponent<Animator>().enabled=true;
			GetComponent<Rigidbody2D>().gravityScale=0.5f;
			break;
		case "DaoPlayer":
			if(PlayerPrefs.GetInt("sound")==0)
			{
				hd.ControllEnemy(SoundEnemy.Die);
			}
			
			isDie=true;
			iTween.ColorTo(Du,new Color(1,1,1,0),0.5f);
			gameObject.tag="water";
			GetComponent<Animator>().enabled=true;
			GetComponent<Rigidbody2D>().gravityScale=0.5f;
			break;
		default:
			break;
		}

	}


	void Frame0()
	{
		iTween.ColorTo(gameObject,new Color(1,1,1,0),0.5f);
		Destroy(gameObject);
	}
	void Fram1()
	{
		// Fram1 to Fram4 set alpha to 0.9, 0.8, 0.7 and 0.6 in turn.
		GetComponent<SpriteRenderer>().color=new Color(1f,1f,1f,0.9f);
	}
	void Fram2()
	{
		GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.8f);
	}
	void Fram3()
	{
		GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.7f);
	}
	void Fram4()
	{
		GetComponent<SpriteRenderer>().color=new Color(1,1,1,0.6f);
		Destroy(gameObject);
	}
}
