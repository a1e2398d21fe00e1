using UnityEngine;

/// <summary>
/// Ends the vehicle ride when it reaches the "Finish" trigger. The marker is removed, the collider
/// is disabled so this runs once, and HandleCollision puts the player back on foot. The camera
/// eases down to y 0 over 0.3 seconds, and bg is destroyed after the same 0.3 seconds. Camera
/// following resumes, and the Animators on the first nine children start. Clear destroys the
/// object.
/// </summary>
public class OtoNo : MonoBehaviour {
    public GameObject bg;
    public MoveCamera mv;
    public HandleCollision hd;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    private void OnTriggerEnter2D(Collider2D coli)
    {
        if (coli.gameObject.tag == "Finish")
        {
            Destroy(coli.gameObject);
            GetComponent<PolygonCollider2D>().enabled = false;
            hd.OtoNo();
            iTween.MoveTo(Camera.main.gameObject, iTween.Hash("y", 0, "time", 0.3f, "easetype", iTween.EaseType.linear));
            Destroy(bg, 0.3f);
            mv.stop = false;
            for(int a = 0; a < 9; a++)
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
