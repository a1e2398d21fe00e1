using UnityEngine;

public class BoomTrum : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Slides to a fixed world point (124, 0) in 1 s, then Bumm starts the Animator.
		iTween.MoveTo(this.gameObject, iTween.Hash("x", 124f,"y", 0f, "time", 1f,"oncomplete", "Bumm","easetype", iTween.EaseType.linear)); 
	}
	void Bumm(){
		GetComponent<Animator>().enabled=true;
	}
	void BangBangBang(){
		// Makes 17 copies at 10 to 170 degrees, a half fan above the bomb.
		for(int i=1;i<=17;i++){
			Instantiate(Resources.Load("1943"),this.transform.position,Quaternion.Euler(0,0,i*10));
		} 
	}
	void Des(){
		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
