/*
 * Spawns one Dan shot, forward from point or upward from pointUp, after a short Invoke delay,
 * mirroring the parent's facing and playing the fire sound when the sound preference is 0.
 */
using UnityEngine;

public class HeadPlayer : MonoBehaviour
{
    HandleSound hd;
    public Transform point;
    public Transform pointUp;
    public GameObject Dan;
    // Use this for initialization
    void Start()
    {
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
    }

    void fire()
    {
        Object.Instantiate(Dan, point.position, Quaternion.Euler(0, (transform.parent.eulerAngles.y == 180) ? 0 : 180, 0));
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            hd.ControllPlayer(SoundPlayer.Fire);
        }
    }

    public void BumChiu()
    {
        // Invoke finds fire by its name string, so renaming that method stops the shot with no
        // compile error.
        Invoke("fire", 0.05f);

    }

    void BangChiu()
    {
        Invoke("FireUp", 0.1f);
    }



    void FireUp()
    {
        Instantiate(Dan, pointUp.position, Quaternion.Euler(0, 0, 90));
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            hd.ControllPlayer(SoundPlayer.Fire);
        }
    }

}
