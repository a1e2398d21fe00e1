/*
 * Breakable object worn down by "Dan" hits at 5 health each, with a short blink per hit. When
 * health lands on exactly 70 and then 40 it swaps to sprites stt1 then stt2 and rebuilds its
 * polygon collider; the second swap also spawns a "No" blast. At exactly 0 it blasts and removes
 * itself. Each stage plays TankNo when sound is on.
 */
using UnityEngine;
using System.Collections;

public class ThungGo : MonoBehaviour {
    public int health;
    private Animator anim;

    public Sprite stt1;
    public Sprite stt2;
    private HandleSound hd;
    // Use this for initialization
    void Start ()
    {
        Input.location.Start();
        anim = GetComponent<Animator>();
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    void OnTriggerEnter2D(Collider2D coli)
    {
        if(coli.gameObject.tag == "Dan")
        {
            health -= 5;
            StartCoroutine("NhapNhay");
            Destroy(coli.gameObject);
            // These are equality checks. A start of 100 reaches 70 on hit 6, 40 on hit 12 and 0 on
            // hit 20. A start that is not a multiple of 5 skips every stage.
            if(health == 70)
            {

                // A PolygonCollider2D added to a sprite object builds its outline from the current
                // sprite, so the sprite is set before the new collider is added.
                Destroy(GetComponent<PolygonCollider2D>());
                GetComponent<SpriteRenderer>().sprite = stt1;
                gameObject.AddComponent<PolygonCollider2D>();
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllEnemy(SoundEnemy.TankNo);
                }
            }
            else
            if (health == 40)
            {
                Instantiate(Resources.Load("No"),transform.position, Quaternion.identity);
                Destroy(GetComponent<PolygonCollider2D>());
                GetComponent<SpriteRenderer>().sprite = stt2;
                gameObject.AddComponent<PolygonCollider2D>();
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllEnemy(SoundEnemy.TankNo);
                }
            }
            else
            if (health == 0)
            {
                Instantiate(Resources.Load("No"), transform.position, Quaternion.identity);
                Destroy(gameObject);
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllEnemy(SoundEnemy.TankNo);
                }
            }
        }
    }
    IEnumerator NhapNhay()
    {
        GetComponent<Renderer>().material.color = new Color(0.7f, 0.7f, 1, 0.7f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);

    }
  
}
