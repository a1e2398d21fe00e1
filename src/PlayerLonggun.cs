/*
 * Drives a player made of child objects: child 3 carries the head Animator, child 1 the feet
 * Animator, child 2 is a ground probe. Update turns CFInput axes and buttons into the sttHead and
 * sttFoot codes, reshapes the box collider, and plays the matching head and foot clips every
 * frame. FixedUpdate sets isJumpt, which is true while standing on ground. Firing toggles the
 * pointFire or pointFireUp object, and short coroutines restore the codes after a button is
 * released. Nothing in Update runs while isDie or pause is true.
 */
using UnityEngine;
using System.Collections;

public class PlayerLonggun : MonoBehaviour
{
	Animator head;
	Animator foot;
	GameObject Dau;
	GameObject Chan;
	/// <summary>
	/// Head code read by Update: 0 and 1 run with gun, 2 crouch, 3 jump, 4 and 9 fire, 5 aim up, 6
	/// melee, 7 throw, 8 fire up, 10 crouched fire, 11 the SocRo clip.
	/// </summary>
	int sttHead;
	/// <summary>
	/// Foot code: 0 idle, 1 run, 2 crouch, 3 jump, 4 crouched fire.
	/// </summary>
	int sttFoot;
	bool fire;
	bool nem;
	bool stt = true;
	/// <summary>
	/// Static, so other scripts can read whether the player aims upward; with several instances the
	/// last write wins.
	/// </summary>
	public static bool direcUp;
	bool first = true;
	bool isJumpt;
	GameObject checkGround;
	bool isNgoi;
	float speed;
	bool Chem;
	bool isDie;
	bool okChem ;
	public GameObject pointFire;
	public GameObject pointFireUp;
	bool hihi;
	bool isFire;
	bool pause;
	bool Gv; // gắn súng
	bool tiepdat;// bắn liên tiếp
	public bool Soc;
	/// <summary>
	/// Set for 0.2 s by BanTiep after each shot to block repeated Fire1 presses; the Space key is
	/// not blocked by it.
	/// </summary>
	bool HamBan;
	HandleSound hd;
	HeadPlayer hp;
	bool colgr;
	// Use this for initialization
	void Start ()
	{
		// The child indices are fixed, so reordering the children breaks these lookups.
		Dau = transform.GetChild (3).gameObject;
		Chan = transform.GetChild (1).gameObject;
		checkGround = transform.GetChild (2).gameObject;
		head = transform.GetChild (3).gameObject.GetComponent<Animator>();
		foot = transform.GetChild (1).gameObject.GetComponent<Animator>();
		direcUp = false;
		isNgoi = false;
		Chem = false;
		isDie = false;
		okChem = true;
		hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
		hp = FindObjectOfType(typeof(HeadPlayer)) as HeadPlayer;
		
	}
	// Update is called once per frame
	void Update ()
	{
		if (!isDie && !pause) {
			// xử lý đầu
			switch (sttHead) {
			case 0:
				head.Play("CamSungChay");
				break;
			case 1:
				head.Play("CamSungChay");
				break;
			case 2:
				head.Play("NgoiIm");
				break;
			case 3:
				head.Play("Nhay");
				break;
			case 4:
				head.Play("Fire");
				break;
			case 5:
				head.Play("GioSungLenTren");
				break;
			case 6:
				head.Play("DapChao");
				break;
			case 7:
				head.Play("NemBoom");
				break;
			case 8: 
				head.Play("BanLenTren");
				break;
			case 9:
				head.Play("Fire");
				break;
			case 10:
				head.Play("Fire2");
				break;
			case 11:
				head.Play("SocRo");
				break;
			}
			// xử lý chân
			switch (sttFoot) {
			case 0: 
				foot.Play("IDLE");
				break;
			case 1:
				foot.Play("Chay");
				break;
			case 2:
				foot.Play("Ngoi");
				break;
			case 3:
				foot.Play("Nhay");
				break;
			case 4:
				foot.Play("NgoiBan");
				break;
			}

			// xử lý di chuyển bằng keyboard 
			if (transform.position.x < Camera.main.transform.position.x - 8f) {
				// Clamps the player to no more than 8 units left of the camera centre.
				transform.position = new Vector3 (Camera.main.transform.position.x - 8f, transform.position.y, 0);
			}
			if (CFInput.GetAxis ("Horizontal") != 0) {
				// Only reached while Horizontal is non-zero; pushing up past 0.5 stops, stands and
				// aims upward, leaving the head code alone while firing.
				if (CFInput.GetAxis ("Vertical") > 0.5f) {// đứng lên và bắn trên đầu
					speed = 0;
					sttFoot = 0;
					direcUp = true;
					isNgoi = false;
					if(!fire)
						sttHead = 5;
				} else if (CFInput.GetAxis ("Vertical") < -0.5f) { //ngồi xuống
					if (isJumpt) {
						if(!isFire)
							sttHead = 2;
						isNgoi = true;
						sttFoot = isFire?4:2;
					}
					// The crouch collider is shorter and lowered; when airborne, FixedUpdate
					// replaces it with the jump shape.
					GetComponent<BoxCollider2D>().size = new Vector2(0.4f,0.58f);
					GetComponent<BoxCollider2D>().offset = new Vector2(0,-0.05f);
				} else {// trường hợp đứng bắn bt
					direcUp = false;
					// Moves along local left; a positive Horizontal turns the object about y at
					// the end of Update, so local left then points the way the stick is pushed.
					transform.Translate (Vector3.left * 3f * Time.deltaTime);
					GetComponent<BoxCollider2D>().size = new Vector2(0.4f,0.7f);
					GetComponent<BoxCollider2D>().offset = new Vector2(0,0.03f);
					if (isJumpt) {
						if(!fire)
							sttHead = 1;
						sttFoot = 1; //di chuyển chân
					}
					tiepdat = true;
					isNgoi = false;
				}
			}
			// With both axes at zero, aim and crouch are cleared; on ground the standing collider
			// and idle feet return, and the head resets only when not firing.
			if (CFInput.GetAxis ("Horizontal") == 0 && CFInput.GetAxis ("Vertical") == 0) {
				speed = 0;//reset
				direcUp = false;//reset
				isNgoi = false;//reset
				if (isJumpt) {
					GetComponent<BoxCollider2D>().size = new Vector2(0.4f,0.7f);
					GetComponent<BoxCollider2D>().offset = new Vector2(0,0.03f);
					sttFoot = 0; // dung im
				}
				if (!isFire) {
					if(isJumpt)
						sttHead = 0;
					tiepdat = false;
				}
			}
			// && binds tighter than ||, so this is (Fire1 down and not HamBan) or Space down.
			if (CFInput.GetButtonDown ("Fire1") && !HamBan || Input.GetKeyDown(KeyCode.Space)) { // bắn
				isFire = true;
				if (!Chem) {
					// Later lines override earlier ones: aiming up gives 8, else 4; crouching
					// turns it into 10; Soc while not aiming up gives 11, so crouched with Soc
					// ends at 11.
					sttHead = direcUp ? 8 : 4;
					sttHead = isNgoi?10:sttHead;
					sttHead = Soc && !direcUp?11:sttHead;
					sttFoot = isNgoi?4:sttFoot;
					
				} else {
					// Chem is true while inside an enemy trigger, so a shot becomes the melee
					// clip.
					sttHead = 6;// chem. dap
				}
				fire = true;
				if (!direcUp) {
					pointFire.SetActive(true);
				} else {
					pointFireUp.SetActive(true);
				}
				StartCoroutine( BanTiep());
			}
			// Release hides both fire points; idle restores the codes after 0.05 s, or DapChaoXong
			// after 1 s for a melee.
			if (CFInput.GetButtonUp ("Fire1") || Input.GetKeyUp(KeyCode.Space)) {
				pointFire.SetActive(false);
				pointFireUp.SetActive(false);
				if (!Chem) {
					StartCoroutine("idle");
				} else {
					StartCoroutine("DapChaoXong");
				}
			}
			if (CFInput.GetButtonDown ("Jump") && !isDie) { // nhay
				stt = true;
				if (isJumpt) {
					if (!isDie) {
						// Jumps only when grounded; the new velocity has x 0, so any horizontal
						// physics velocity is dropped.
						GetComponent<Rigidbody2D>().velocity = Vector2.up * 10f;
					}
				}
			}
			// nem boom;
			if (CFInput.GetButtonDown ("Fire2")) {
				isFire = true;
				nem = true;
				sttHead = 7;
			}
			if (CFInput.GetButtonUp ("Fire2")) {
				isFire = false;
				StartCoroutine("NemBoomXong");
			}
			// quay mat qua trai
			if (CFInput.GetAxis ("Horizontal") > 0) {
				
				transform.localRotation = new Quaternion (0, 180, 0, 0);
			} else if (CFInput.GetAxis ("Horizontal") < 0) {
			
				transform.localRotation = new Quaternion (0, 0, 0, 0);
			}

			if (Input.GetKeyDown (KeyCode.Escape)) {
				// timeScale is set back to 1 before the load because it stays in effect across
				// scene loads.
				Time.timeScale = 1;
				Application.LoadLevel ("Scene1");
			}
		}
		
	}
	
	void FixedUpdate ()
	{
		// xử lí nhảy
		if (Physics2D.OverlapCircle (checkGround.transform.position, 0.3f, 8192) == null) {
			// Because isJumpt is cleared just after, the jump codes are set only from the second
			// airborne physics step on, and not while firing or throwing.
			if (!fire && !nem && !isJumpt) {
				sttHead = 3; // nhảy đầu
				sttFoot = 3; // chân nhảy
			}
			isJumpt = false;
			first = true;
			colgr = false;
			
			// Airborne collider shape; the standing or crouch shape returns through Update once
			// grounded.
			GetComponent<BoxCollider2D>().offset = new Vector2(0.1f,0);
			GetComponent<BoxCollider2D>().size = new Vector2(0.35f,0.8f);
		} else {
			isJumpt = true;
			// colgr makes a landing reset the feet to idle only once, not every grounded step.
			if (!colgr) {
				sttFoot = 0;
				colgr = true;
			}
		}
	}
	void OnTriggerStay2D (Collider2D coli)
	{
		if (coli.gameObject.tag == "enemy") {
			Chem = true;
		}
	}

	void OnTriggerExit2D (Collider2D coli)
	{
		// Leaving an enemy or a water trigger clears Chem; entering water never sets it.
		if (coli.gameObject.tag == "enemy" || coli.gameObject.tag == "water") {
			Chem = false;
			
		}
	}
	
	void DungIm ()
	{
		head.Play("DungIm");
		foot.Play("IDLE");
	}
	
	IEnumerator idle ()
	{
		yield return new WaitForSeconds(0.05f);
		isFire = false;
		fire = false; 
		// The head goes back to aim-up 5 or idle 0, and crouching overrides both head and feet
		// with 2.
		sttHead = direcUp?5:0;
		sttHead = isNgoi?2:sttHead;
		sttFoot = isNgoi?2:sttFoot;
	}
	
	IEnumerator NemBoomXong ()
	{
		yield return new WaitForSeconds(0.05f);
		sttHead = 0;
		nem = false;
	}
	
	IEnumerator DapChaoXong ()
	{
		yield return new WaitForSeconds(1f);
		isFire = false;
		fire = false;
		sttHead = sttFoot = 0;
	}
	/// <summary>
	/// Cooldown gate for Fire1: each shot starts one, so HamBan stays true for 0.2 s.
	/// </summary>
	IEnumerator BanTiep ()
	{
		HamBan = true;
		yield return new WaitForSeconds(0.2f);
		HamBan = false;
	}
}
