/*
 * Each frame the pilot moves horizontally, faces according to which side the player is on, picks
 * one of four sprites by the angle up to the player, and may fire. Three Dan43 hits or one Dan22
 * hit call Die. Die shows arr[4], lets it fall at half gravity and turns off its collider.
 */
using UnityEngine;

public class Enemy1 : MonoBehaviour
{
    public Sprite[] arr;
    public Transform[] point;
    private bool isDie;
    private GameObject player;
    private float speed;
	private int HP;
	private SoundControll sc;
	private bool Done;
	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player");
		speed=3.0f;
		HP=3;
		sc=FindObjectOfType(typeof(SoundControll)) as SoundControll;
	}
	
	void Update () 
	{
		if (!isDie) 
		{
			if (transform.position.x < player.transform.position.x) 
			{
				transform.eulerAngles = new Vector3 (0, 180, 0);
				transform.Translate (Vector3.right * speed * Time.deltaTime);
			} 
			else 
			{
				transform.eulerAngles = new Vector3 (0, 0, 0);
				transform.Translate (Vector3.left * speed * Time.deltaTime);
			}

			// The bands are above 80 degrees for arr[3], above 60 for arr[2], above 30 for arr[1],
			// and otherwise arr[0]. With the player 3 up and 4 across, Goc gives about 36.9, which
			// picks arr[1].
			if (Goc (player.transform.position, transform.position) > 80) 
			{
				GetComponent<SpriteRenderer> ().sprite = arr [3];
			}
			else if (Goc (player.transform.position, transform.position) > 60) 
			{
				GetComponent<SpriteRenderer> ().sprite = arr [2];
			} 
			else if (Goc (player.transform.position, transform.position) > 30) 
			{
				GetComponent<SpriteRenderer> ().sprite = arr [1];
			} 
			else 
			{
				GetComponent<SpriteRenderer> ().sprite = arr [0];
			}
			Fire ();
		}
	}
	void OnBecameVisible()
	{
		Done=true;
	}
	void OnBecameInvisible()
	{
		if(Done)
		Destroy(gameObject);
	}

	void Fire()
	{
		// 200 of the 40000 values fire, so each frame has a 0.5 percent chance. Resources.Load
		// reads the DanMaybay asset by name on every shot.
		int kq=Random.Range(0,40000);
		if(kq<200)
		{
			GameObject bullet = Instantiate(Resources.Load("DanMaybay"), transform.position, Quaternion.identity) as GameObject;
			 // The velocity is half the offset to the player, so at a constant speed the bullet
			 // would cover that offset in 2 seconds.
			 bullet.GetComponent<Rigidbody2D>().velocity=(player.transform.position-transform.position )/2;		
		}
		
	}

    /// <summary>
    /// Returns the angle of a above b in degrees, between -90 and 90. If the two points coincide,
    /// 0/0 gives NaN, every comparison in Update is false, and arr[0] is chosen.
    /// </summary>
    float Goc(Vector3 a, Vector3 b)
    {
        float sin = (a.y - b.y) / Vector3.Distance(a, b);
		return (Mathf.Asin(sin) * Mathf.Rad2Deg);

    }
	void OnTriggerEnter2D(Collider2D coli)
	{
		if(coli.gameObject.CompareTag("Dan22"))
		{
			// This sets HP to zero, so one Dan22 hit kills.
			HP-=HP;
		}
		else if(coli.gameObject.CompareTag("Dan43"))
		{
			HP--;
		}
		if(HP<=0)
		{
			Die();
		}
	}
	void Die()
	{
		isDie=true;
		GetComponent<SpriteRenderer>().sprite=arr[4];
		GetComponent<Rigidbody2D>().gravityScale=0.5f;
		GetComponent<PolygonCollider2D>().enabled=false;
		if(PlayerPrefs.GetInt("sound")==0)
		{
			sc.PlaySoundEnemy(soundEnem.pilotDie);
		}
	}
}
