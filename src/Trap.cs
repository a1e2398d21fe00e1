/*
 * Trap that fires once on contact with the player or any listed shot tag. It plays its sound and
 * "TrapNo", and Des removes it.
 */
using UnityEngine;

public class Trap : MonoBehaviour {
    private Animator anim;
    private HandleSound hd;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D coli)
    {
        switch (coli.gameObject.tag)
        {
            // Stacked case labels share one body, so all five tags act the same.
            case "Player":
            case "Dan":
            case "Dan43":
            case "Dan22":
            case "lux":
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllEnemy(SoundEnemy.Trap);
                }
                // Disabling the collider stops repeat triggers while the animation plays.
                GetComponent<PolygonCollider2D>().enabled = false;
                anim.Play("TrapNo");
                break;
               
        }
    }
    void Des()
    {
        Destroy(gameObject);
    }
}
