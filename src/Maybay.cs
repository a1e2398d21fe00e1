/*
 * Runs a plane that rises to y 5.5 and then zigzags right while dropping Dan bullets at random.
 * Its tween names lenxuong as the completion callback. lenxuong flips the vertical direction every
 * 1 to 1.5 seconds and restarts itself. Each "knife" hit reverses its horizontal direction. After
 * the fourth hit it only climbs, and it is destroyed above y 15.
 */
using UnityEngine;
using System.Collections;

public class Maybay : MonoBehaviour {
    private bool SangNgang;
    private float speed;
    private float spedd;
    private bool len;
    public GameObject Dan;
    private int count;
	// Use this for initialization
	void Start () {
        speed = 2;
        spedd = -1;
        iTween.MoveTo(gameObject, iTween.Hash("y", 5.5f, "time", 1f, "oncomplete", "lenxuong", "easetype",iTween.EaseType.linear));
        count = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if(SangNgang)
        {
            transform.Translate(Vector3.right * speed*Time.deltaTime);
            transform.Translate(Vector3.up * spedd * Time.deltaTime);

            // 100 out of 20000 gives a 0.5 percent chance per frame to drop a bullet at child 0.
            if(Random.Range(0,20000) <100)
            {
                Instantiate(Dan, transform.GetChild(0).position, Quaternion.identity);
            }

        }
        // Once count passes 3, this clears SangNgang every frame. That overrides lenxuong setting
        // it back to true, so the plane only climbs at 2 units per second.
        if(count > 3)
        {
            SangNgang = false;
            transform.Translate(Vector3.up * 2 * Time.deltaTime);
        }
        if(transform.position.y >15)
        {
            Destroy(gameObject);
        }
    }

    IEnumerator lenxuong()
    {
        SangNgang = true;
        yield return new WaitForSeconds(Random.Range(1f, 1.5f));
        spedd *= -1;
        StartCoroutine(lenxuong());
    }

    private void OnTriggerEnter2D(Collider2D coli)
    {
        if(coli.gameObject.tag == "knife")
        {
            speed *= -1;
            count++;
        }
    }
}
