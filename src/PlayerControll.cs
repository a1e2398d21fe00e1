/*
 * Drives the player's plane: CFInput aims the gun, moves the plane and fires bursts, while enemy
 * hits drain a health bar and then lives. Losing all health hides the children, plays the
 * "maybayno" animation and ignores hits through isReady. HoiSinh then either respawns the plane
 * with a blink or, with no lives left, clears enemies and shows an ad or the game-over buttons.
 * The respawn button's rewarded video restores one life. The "die" and "isRespawn" prefs share
 * this state with other scripts, and victory, set by Victory, starts the exit sequence.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayerControll : MonoBehaviour {

	private GameObject AirPlane,Gun;
	public GameObject Dan,point;
	private float Rec;
	private bool isDie;
	public Sprite FlyUp,FlyDown,FlyIDLE;
	public GameObject RocketPoint;
	private bool FireDelay;
	private float speed;
	private int slMang;
	public Text Mang;
	public Button HP;
	private float hel;
	public GameObject PauseGame,joystick,canvas,Gover,home,respawn,replay,rate,obj;
	public AudioClip sm;
	public bool victory;
	public GameObject vic;
	private bool flagPause;

	void Start(){
		AirPlane = transform.GetChild(0).gameObject;
		Gun = transform.GetChild(1).gameObject;
		speed = 4;
		// Lives come from the "mang" pref, while "die" and "isRespawn" are reset to 0 on each
		// start.
		slMang = PlayerPrefs.GetInt ("mang");
		Mang.text ="x"+ slMang;
		hel = 1;
		PlayerPrefs.SetInt ("die", 0);
		PlayerPrefs.SetInt ("isRespawn", 0);
	}

	void Update(){
		if (isDie == false && flagPause == false) {
			if (CFInput.GetAxis ("Vertical") > 0) {
				// For an upward stick, the acos of the horizontal axis gives 0 to 180 degrees:
				// horizontal 0 gives 90, straight up, and horizontal 1 gives 0, straight right.
				Gun.transform.localEulerAngles = new Vector3 (0, 0, Mathf.Acos (CFInput.GetAxis ("Horizontal")) * Mathf.Rad2Deg);
			}
			if (CFInput.GetAxis ("Vertical") < 0) {
				// This mirrors the angle for a downward stick, so horizontal 0 gives 360 - 90 =
				// 270, pointing down; with vertical exactly 0 neither branch runs and the gun
				// keeps its angle.
				Gun.transform.localEulerAngles = new Vector3 (0, 0, 360 - (Mathf.Acos (CFInput.GetAxis ("Horizontal")) * Mathf.Rad2Deg));
			}
			// FireDelay blocks a new burst until FirePlane has fired all three shots.
			if (CFInput.GetButtonDown ("Fire1")&&FireDelay==false) {
				StartCoroutine (FirePlane ());
				FireDelay = true;
			}
			// Vertical movement needs the stick past 0.9 either way, and anything in between only
			// shows the idle sprite.
			if (CFInput.GetAxis ("Vertical") > 0.9f) {
				AirPlane.GetComponent<SpriteRenderer> ().sprite = FlyUp;
				transform.Translate (Vector3.up * speed * Time.deltaTime);
			} else if (CFInput.GetAxis ("Vertical") < -0.9f) {
				AirPlane.GetComponent<SpriteRenderer> ().sprite = FlyDown;
				transform.Translate (Vector3.down * speed * Time.deltaTime);
			} else {
				AirPlane.GetComponent<SpriteRenderer> ().sprite = FlyIDLE;
			}
			// Horizontal movement also needs the stick past 0.9, but its speed is scaled by the
			// axis, so 0.95 gives 3.8 units per second.
			if (CFInput.GetAxis ("Horizontal") > 0.9f || CFInput.GetAxis ("Horizontal") < -0.9f) {
				transform.Translate (Vector3.right * speed * Time.deltaTime * CFInput.GetAxis ("Horizontal"));
			}
			if (CFInput.GetButtonDown ("Fire2")) {
				RocketPoint.SetActive (true);
			}
			// Clamps the plane to a ±7.5 by ±4.5 box and forces z to -5.
			if (transform.position.x < -7.5f) {
				transform.position = new Vector3 (-7.5f, transform.position.y, -5);
			}
			if (transform.position.x > 7.5f) {
				transform.position = new Vector3 (7.5f, transform.position.y, -5);
			}
			if (transform.position.y > 4.5f) {
				transform.position = new Vector3 (transform.position.x, 4.5f, -5);
			}
			if (transform.position.y < -4.5f) {
				transform.position = new Vector3 (transform.position.x, -4.5f, -5);
			}
			// Pausing zeroes timeScale and sets flagPause, which skips this whole input block
			// until Continue clears both.
			if(CFInput.GetButtonDown("Pause")){
				PauseGame.SetActive (true);
				Time.timeScale = 0;
				flagPause = true;
			}

			if (victory == true) {
				// victory is cleared at once so the sequence starts only once.
				StartCoroutine (VictoryGame());
				victory = false;
			}
		}
		// Escape works even while dead or paused and goes back to "map2" with time running.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Time.timeScale = 1;
			Application.LoadLevel ("map2");
		}
	
	}

	/// <summary>
	/// Hides the joystick and HUD, flies the plane to x 10 over 2 s, then drops vic to y 0 with an
	/// elastic ease.
	/// </summary>
	IEnumerator VictoryGame(){
		joystick.SetActive (false);
		canvas.SetActive (false);
		iTween.MoveTo (gameObject, iTween.Hash ("x", 10f, "time",2f,
			"easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (2f);
		iTween.MoveTo (vic, iTween.Hash ("y",0f, "time",1f,
			"easetype", iTween.EaseType.easeOutElastic));
	}

	public void Continue(){
		PauseGame.SetActive (false);
		Time.timeScale = 1;
		flagPause = false;
	}

	/// <summary>
	/// Shows the muzzle point and fires three bullets 0.08 s apart at speed 15 along the gun's z
	/// angle, each with the shot sound. It then clears FireDelay so the next burst can start.
	/// </summary>
	IEnumerator FirePlane(){
		point.SetActive (true);
		for (int i = 0; i < 3; i++) {
			GameObject g = (GameObject)Instantiate (Dan, point.transform.position, Quaternion.Euler (0, 0, Gun.transform.localEulerAngles.z));
			g.GetComponent<Rigidbody2D> ().velocity=g.transform.right*15;
			AudioSource.PlayClipAtPoint (sm, transform.position);
			yield return new WaitForSeconds (0.08f);
		}
		FireDelay = false;
		point.SetActive (false);
	}

	/// <summary>
	/// Stays false from death until JustSpawn's blink ends, so hits in that time cost neither
	/// health nor another life.
	/// </summary>
	bool isReady = true;

    void OnTriggerEnter2D(Collider2D coli){
		if (isReady == true) {
			switch (coli.gameObject.tag) {
			case "DanDich":
				// Both tags take 0.15 from a bar that starts at 1: six hits leave about 0.1, and
				// the seventh takes it to about -0.05 and kills.
				hel -= 0.15f;
				HP.image.fillAmount = hel;
				break;
			case "crep":
				hel -= 0.15f;
				HP.image.fillAmount = hel;
				break;
			}
			// This check runs after any trigger while ready, but health only drops for the two
			// tags above.
			if (hel <= 0) {
				slMang--;
				Mang.text = "x" + slMang;
				isDie = true;
				for (int a = 0; a < transform.childCount; a++) {
					transform.GetChild (a).gameObject.SetActive (false);
				}
				// With every child hidden, the root's own sprite and animator show the explosion.
				GetComponent<SpriteRenderer> ().enabled = true;
				GetComponent<Animator> ().enabled = true;
				GetComponent<Animator> ().Play ("maybayno");
				isReady = false;
			}
		}
	}
		/// <summary>
		/// With lives left, restores full health, shows children 0 and 1 again, turns the root's
		/// sprite and animator off and its collider on, and places the plane at (-6.5, 2, -5).
		/// isReady stays false until the blink finishes.
		/// </summary>
		void HoiSinh(){
			if (slMang > 0) {
				isDie = false;
				hel = 1;
				HP.image.fillAmount = hel;
				for (int a = 0; a < 2; a++) {
					transform.GetChild (a).gameObject.SetActive (true);
				}
				GetComponent<SpriteRenderer> ().enabled = false;
				GetComponent<Animator> ().enabled = false;
				GetComponent<PolygonCollider2D> ().enabled = true;
				transform.position = new Vector3 (-6.5f, 2f, -5f);
				StartCoroutine (JustSpawn ());
			} else {
				GetComponent<Animator> ().enabled = false;
				// A "die" of 1 makes SpawnCrep and SpawnPilot stop spawning. Every "enemy"-tagged
				// object is removed before the ad or game-over screen.
				PlayerPrefs.SetInt ("die", 1);
				GameObject[] ee=GameObject.FindGameObjectsWithTag("enemy");
			for (int i = 0; i < ee.Length; i++) {
				Destroy (ee [i].gameObject);
			}
			if (Advertisement.isSupported) {
				if (Advertisement.IsReady ()) {
					var options = new ShowOptions { resultCallback = HandleShowResult }; 
					Advertisement.Show ("video", options);
				} else {
					StartCoroutine (GOver ());
				}
			} else {
				StartCoroutine (GOver ());
			}
			}
		}

	/// <summary>
	/// Called by the respawn button; when ads are unsupported or not ready, nothing happens.
	/// </summary>
	public void showVideoAds(){
		if (Advertisement.isSupported) {
			if (Advertisement.IsReady ()) {
				ShowOptions opt = new ShowOptions { resultCallback = HandleShowResult2}; 
				Advertisement.Show ("rewardedVideo", opt);
			} 
		} 
	}

	/// <summary>
	/// Every ad result, failure included, grants one life and resumes play.
	/// </summary>
	private void HandleShowResult2 (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
		case ShowResult.Skipped:
		case ShowResult.Failed:
			slMang = 1;
			Mang.text = "x" + slMang;
			Gover.SetActive (false);
			// Moves the four buttons to 8 left of and 5.5 above their parent, so GOver can slide
			// them in again later.
			Vector3 hidePos = new Vector3 (home.transform.parent.position.x - 8, home.transform.parent.position.y + 5.5f, 0f);
			rate.transform.position = hidePos;
			replay.transform.position = hidePos;
			respawn.transform.position = hidePos;
			home.transform.position = hidePos;

			// isRespawn of 1 makes GOver skip the respawn button next time, and "die" of 0 lets
			// the spawners resume.
			PlayerPrefs.SetInt ("isRespawn", 1);
			PlayerPrefs.SetInt ("die", 0);
			Instantiate (obj, new Vector3 (13, 0f,-5f), Quaternion.identity);
			joystick.SetActive (true);
			canvas.SetActive (true);
			HoiSinh ();
			break;

		}
	}

	/// <summary>
	/// Every ad result leads to the game-over screen.
	/// </summary>
	private void HandleShowResult (ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
		case ShowResult.Skipped:
		case ShowResult.Failed:
			StartCoroutine (GOver ());
			break;
		}
	}

	/// <summary>
	/// Slides in home, then respawn (only while isRespawn is 0), replay and rate to y -3.4, each
	/// starting 0.15 s after the one before.
	/// </summary>
	IEnumerator GOver(){
		joystick.SetActive (false);
		Gover.SetActive (true);
		canvas.SetActive (false);
		iTween.MoveTo (home, iTween.Hash ("x", -5.3f,"y", -3.4f, "time", 0.5f, 
			"easetype", iTween.EaseType.easeOutBack));
		yield return new WaitForSeconds(0.15f);
		if (PlayerPrefs.GetInt ("isRespawn") == 0) {
			iTween.MoveTo (respawn, iTween.Hash ("x", -1.78f,"y", -3.4f, "time", 0.5f, 
				"easetype", iTween.EaseType.easeOutBack));
			yield return new WaitForSeconds(0.15f);
		}
		iTween.MoveTo (replay, iTween.Hash ("x",1.75f, "y", -3.4f, "time", 0.5f, 
			"easetype", iTween.EaseType.easeOutBack));

		yield return new WaitForSeconds(0.15f);
		iTween.MoveTo (rate, iTween.Hash ("x",5.25f,"y", -3.4f,  "time", 0.5f, 
			"easetype", iTween.EaseType.easeOutBack));
	}

	/// <summary>
	/// Blinks the plane between 60% and full opacity five times over about 1 s of scaled time, then
	/// accepts hits again.
	/// </summary>
	IEnumerator JustSpawn(){
		AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,0.6f);
		yield return new WaitForSeconds (0.1f);
		AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,1f);
		yield return new WaitForSeconds (0.1f);AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,0.6f);
		yield return new WaitForSeconds (0.1f);
		AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,1f);
		yield return new WaitForSeconds (0.1f);AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,0.6f);
		yield return new WaitForSeconds (0.1f);
		AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,1f);
		yield return new WaitForSeconds (0.1f);AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,0.6f);
		yield return new WaitForSeconds (0.1f);
		AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,1f);
		yield return new WaitForSeconds (0.1f);AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,0.6f);
		yield return new WaitForSeconds (0.1f);
		AirPlane.GetComponent<SpriteRenderer> ().color = new Color(1f,1f,1f,1f);
		yield return new WaitForSeconds (0.1f);
		isReady = true;
	}
}
