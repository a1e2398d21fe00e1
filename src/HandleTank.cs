/*
 * Runs a tank with 70 hp that loses health from player projectiles by tag, through triggers or,
 * for "lux", through collisions. At zero it releases the camera to follow the player again and
 * starts its own Animator and those of its first three children. Clear destroys the object.
 */
using UnityEngine;

public class HandleTank : MonoBehaviour {
    public int hp;
    public MoveCamera mv;
    public bool isDie;
	// Use this for initialization
	void Start () {
        hp = 70;
        isDie = false;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnBecameVisible()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D coli)
    {
        switch(coli.gameObject.tag)
        {
            // Damage per tag: Dan 1, Dan43 5, Dan22 and lux 10. Seventy Dan hits or seven lux hits
            // bring 70 to 0.
            case "Dan":
                hp--;
                break;
            case "Dan43":
                hp -= 5;
                break;
            case "Dan22":
            case "lux":
                hp -= 10;
                break;
        }
        if(hp <= 0)
        {
            isDie = true;
            // MoveCamera follows the player only while stop is false, so killing the tank lets the
            // view scroll on.
            mv.stop = false;
            GetComponent<Animator>().enabled = true;
            // The first three children must each have an Animator.
            for(int a = 0; a <3; a++)
            {
                transform.GetChild(a).GetComponent<Animator>().enabled = true;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D coli)
    {
        if (coli.gameObject.tag == "lux")
        {
            hp -= 10;
        }
        if (hp <= 0)
        {
            isDie = true;
            mv.stop = false;
            GetComponent<Animator>().enabled = true;
            for (int a = 0; a < 3; a++)
            {
                transform.GetChild(a).GetComponent<Animator>().enabled = true;
            }
        }
    }


    void Clear()
    {
        Destroy(gameObject);
    }
}
