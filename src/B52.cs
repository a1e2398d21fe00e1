/*
 * Plays the BomRoi sound once on start when sound is on, and on touching anything tagged Player or
 * ground removes itself and spawns the "No" prefab in its place.
 */
using UnityEngine;

public class B52 : MonoBehaviour {
    private HandleSound hd;
    // Use this for initialization
    void Start () {
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            hd.OtherSounds(OtherSound.BomRoi);
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D coli)
    {

        if(coli.gameObject.tag == "Player" || coli.gameObject.tag == "ground")
        {
            
            // Destroy is deferred to the end of the frame, so the next line still reads a valid
            // position.
            Destroy(gameObject);
            Instantiate(Resources.Load("No"), transform.position,Quaternion.identity);

        }
    }
}
