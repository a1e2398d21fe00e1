/*
 * Moves the camera and the opening vehicle. After a 3 second delay, Start lifts the camera to y
 * 2.45 over 1 second. At 5 seconds Moveup drives Oto to x -13.5 over 5 seconds. While stop is
 * false, Update follows the player forward only. stop starts true and is cleared by other objects.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour
{
    public GameObject Oto;
    public ScrollBg sg;
    public GameObject player;
    public  bool stop;

    private HandleSound hd;
    public bool ham;
    // Use this for initialization
    void Start ()
    {
        iTween.MoveTo(gameObject, iTween.Hash("y",2.45f,"time",1f,"delay",3f, "easetype", iTween.EaseType.linear));
        Invoke("Moveup", 5f);
        stop = true;
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;


	}
	
	// Update is called once per frame
	void Update () {
        if(!stop)
        {
            if (transform.position.x < player.transform.position.x)
            {
                // The camera only moves when the player is ahead of it, so it never scrolls back.
                // Its y is snapped to 0 and z to -10.
                transform.position = new Vector3(player.transform.position.x,0,-10);
            }
        }
        if(player.transform.position.x >85 || player.transform.position.x > 125)
        {
            // ham makes this happen once. The camera slides 5 units ahead over 1 second and then
            // stops following.
            if(!ham)
            {
                iTween.MoveTo(gameObject, new Vector3(transform.position.x + 5f, 0, -10), 1f);
                stop = true;
                ham = true;
            }
        }

	}

    void Moveup()
    {
        iTween.MoveTo(Oto.gameObject, iTween.Hash("x", -13.5f, "time", 5f, "easetype", iTween.EaseType.linear));
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            hd.OtherSounds(OtherSound.XeChay);
        }
    }
}
