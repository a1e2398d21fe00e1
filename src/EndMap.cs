/*
 * Plays the end of a map. When the player touches this object, the player is destroyed and child 1
 * is shown. CloseUp then runs a timed tween sequence, after which Update keeps moving the object
 * right at 5 units per second. Once it has been on screen and then leaves it, "map2" loads.
 */
using UnityEngine;
using System.Collections;

public class EndMap : MonoBehaviour {
    private bool move;
    bool Done;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(move)
        {
            transform.Translate(Vector3.right * 5 * Time.deltaTime);
        }
	}

    private void OnCollisionEnter2D(Collision2D coli)
    {
        if(coli.gameObject.CompareTag("Player"))
        {
            Destroy(coli.gameObject);
            transform.GetChild(1).gameObject.SetActive(true);
            
            StartCoroutine(CloseUp());
        }
    }

    void OnBecameVisible()
    {
        // Done is set only on becoming visible. The scene switch therefore needs the object to
        // have been seen at least once before it leaves the view.
        Done = true;
    }

    void OnBecameInvisible()
    {
        if(Done)
        {
            Application.LoadLevel("map2");
        }
    }
    IEnumerator CloseUp()
    {
       
        // Each wait equals the length of the tween before it, so the steps run in order. Child 0
        // turns to -120 in 1 second, the object slides 3.5 right in 2 seconds, then tilts to 30 in
        // 0.4 seconds.
        iTween.RotateTo(transform.GetChild(0).gameObject, iTween.Hash("z", -120, "time", 1f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(gameObject, iTween.Hash("x", transform.position.x + 3.5f, "time", 2f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(2f);
        iTween.RotateTo(gameObject, iTween.Hash("z", 30, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.4f);
        move = true;
    }
}
