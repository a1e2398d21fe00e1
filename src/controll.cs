/*
 * Player controller driven by F and A keys, Space, and public methods for on-screen buttons.
 * Update ignores all input while NhayDu is true, and only NhayXong clears it; until then a ground
 * contact plays ThaoDu. It tracks bullets in slDan and lives in the static slMang, writing both to
 * the Dan and Mang texts. An enemy bullet hit costs a life and sets static isDie. okChem gates all
 * trigger handling: HoiSinh clears it, and JustSpawn sets it back after the next landing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class controll : MonoBehaviour {
	Animator anim;// anim nhan vat
	bool isJumpt;
	bool moveleft;
	bool moveright;
	bool jumpt;
	bool fire;
	bool stt;
	bool chem;
	int slDan;
	/// <summary>
	/// Static, so lives are shared by every instance and readable elsewhere; Start resets it to 3.
	/// </summary>
	public static int slMang;
	int slBoom;
	bool NhayDu = true;
	public Text Dan;
	public Text Mang;
	public GameObject gOver;
	public GameObject pnal;
	bool okChem = true;
	public static bool isDie; //trạng thái khi sống;
	/// <summary>
	/// Set at the end of HoiSinh; the next ground contact consumes it to start the JustSpawn
	/// flicker.
	/// </summary>
	bool newFeed; // spawn after die
	void Start () {
		anim = GetComponent<Animator>();
		isJumpt = false;
		moveleft = moveright = jumpt = fire = stt = false;
		chem = false;
		slDan = 50;
		slMang = 3;
		Dan.text = "x" + slDan;
		Mang.text = "x" + slMang;
		isDie = false;
		
	}
	
	void Update ()
	{
		if (!NhayDu && !isDie) {
			// When airborne the IDE clip plays instead of Run.
			if(Input.GetKey(KeyCode.F) || moveright) // phím bấm ở bàn phím
			{
				transform.rotation = new Quaternion (0, 0, 0, 0);
				transform.Translate (Vector3.right * 3f * Time.deltaTime);
				if (isJumpt) {
					anim.Play ("Run");
				} else {
					anim.Play ("IDE");
				}
				
			} 
			else if (Input.GetKeyUp (KeyCode.F) || !moveright ) {
				if (!stt) {
					anim.Play ("IDE");
				}
			}
			if(Input.GetKey(KeyCode.A) || moveleft)
			{// chạy trái
				transform.rotation = new Quaternion (0, 180, 0, 0);
				// The object faces left here, so local right is world left; moving stops once the
				// player is within 6.4 units of the camera centre on its left.
				if(transform.position.x > Camera.main.transform.position.x - 6.4f)
					transform.Translate (Vector3.right * 3f * Time.deltaTime);
				if (isJumpt) {
					anim.Play ("Run");
				} else {
					anim.Play ("IDE");
				}
				
			}
			else if(Input.GetKeyUp (KeyCode.A) || !moveleft )
			{
				if (!stt && !Input.GetKey(KeyCode.F)) {
					anim.Play ("IDE");
				}
			}
			if (fire) { // bắn
				anim.Play ("Fire");
				GameObject bullet = (GameObject)Instantiate(Resources.Load("Bom"), transform.position, Quaternion.identity);
				if(transform.eulerAngles.y == 0){
					Vector3 vt = new Vector3(transform.position.x+1f, transform.position.y +0.5f,0);// lười nên ko bắn từ súng ở tay
					bullet.transform.position = vt;
					bullet.GetComponent<Rigidbody2D>().velocity = Vector2.right*5f;
				}else if(transform.eulerAngles.y == 180){
					bullet.transform.rotation = new Quaternion(0,180,0,0);
					bullet.GetComponent<Rigidbody2D>().velocity = Vector2.left*5f;
					Vector3 vt =new Vector3(transform.position.x-1f,transform.position.y+0.5f,0);
					bullet.transform.position = vt;
				}
			}// bắn xong
			// Jumps only when grounded, setting vertical velocity 5 and zeroing x.
			if(Input.GetKeyDown(KeyCode.Space) || jumpt)//nhảy
			{// nhảy
				if(isJumpt){
					GetComponent<Rigidbody2D>().velocity = Vector2.up*5f;
				}
			}// kết thúc nhảy
		}
	}

	void NhayXong ()
	{
		NhayDu = false;
	}
	

	void OnCollisionEnter2D (Collision2D coli)
	{
		if (coli.gameObject.tag == "ground") {
			if (NhayDu) {
				anim.Play ("ThaoDu");
				
			}
			
			if (newFeed) {
				newFeed = false;
				StartCoroutine ("JustSpawn");
			}
		}
	}

	void OnCollisionExit2D (Collision2D coli)
	{
		if (coli.gameObject.tag == "ground") {
			// isJumpt means grounded: OnCollisionStay2D sets it each physics step while touching
			// ground, and leaving ground clears it.
			isJumpt = false;
		}
	}

	void OnCollisionStay2D (Collision2D coli)
	{
		if (coli.gameObject.tag == "ground") {
			isJumpt = true;
		}
	}

	void OnTriggerStay2D (Collider2D coli) //chem
	{
		if (coli.gameObject.tag == "enemy") {
			chem = true;
		}
	}

	void OnTriggerExit2D (Collider2D coli)
	{
		if (coli.gameObject.tag == "enemy") {
			chem = false;
			
		}
	}

	void OnTriggerEnter2D (Collider2D coli)
	{
		// While okChem is false every trigger is ignored, so the player cannot be hit until
		// JustSpawn finishes.
		if (okChem) {
			if (coli.gameObject.tag == "DanDich" && !isDie) {
				// Each enemy bullet that hits the living player costs one life; at 0 the game-over
				// panel replaces pnal.
				slMang--;
				Debug.Log(slMang);
				Mang.text = "x" + slMang;
				
				// isDie freezes Update and blocks further hits until HoiSinh clears it.
				isDie = true;
				anim.Play ("TrungDan");
				if (slMang == 0) {
					gOver.gameObject.SetActive (true);
					pnal.gameObject.SetActive (false);
					
				}
			} else if (coli.gameObject.tag == "spawn") {
				// A spawn trigger creates ChayChem 13 units to the player's left at the same
				// height.
				Instantiate (Resources.Load ("ChayChem"), new Vector2 (transform.position.x - 13f, transform.position.y), Quaternion.identity);
			}
		}
	}

	//các hàm nút bấm
	public void left()
	{
		// stt stays true while a button is held, which suppresses the IDE fallbacks; releasing
		// either direction clears it even if the other is still held.
		moveleft = true;
		stt = true;
	}
	public void DesLeft()
	{
		moveleft = false;
		stt = false;
	}
	public void right()
	{
		moveright = true;
		stt = true;
	}
	public void DesRight()
	{
		moveright = false;
		stt = false;
	}
	public void oneShot()
	{
		// Shooting needs no enemy in melee range, ammo above 0 and a living player; 50 bullets
		// become 49 and show "x49".
		stt = true;
		if (!chem && slDan > 0 &&!isDie) {
			slDan--;
			Dan.text = "x" + slDan;
			
			anim.Play ("Fire");
			GameObject bullet = (GameObject)Instantiate(Resources.Load("Bom"), transform.position, Quaternion.identity);
			// The bullet starts 1 unit ahead and 0.5 up and moves at 5 in the facing direction;
			// facing is tested as exact y angles 0 or 180, and any other angle leaves it at the
			// player with no velocity set.
			if(transform.eulerAngles.y == 0)
			{
				Vector3 vt = new Vector3(transform.position.x+1f, transform.position.y +0.5f,0);// lười nên ko bắn từ súng ở tay
				bullet.transform.position = vt;
				bullet.GetComponent<Rigidbody2D>().velocity = Vector2.right*5f;
			}
			else if(transform.eulerAngles.y == 180)
			{
				bullet.transform.rotation = new Quaternion(0,180,0,0);
				bullet.GetComponent<Rigidbody2D>().velocity = Vector2.left*5f;
				Vector3 vt =new Vector3(transform.position.x-1f,transform.position.y+0.5f,0);
				bullet.transform.position = vt;
			}
		} else if (chem && !isDie) { //đánh dao
			// Within melee range the knife clip plays and no ammo is used.
			anim.Play ("ChemDao");
		}
	}
	public void oneJumpt()
	{
		// Jumps only when grounded, like the Space key in Update.
		if (isJumpt) {
			GetComponent<Rigidbody2D> ().velocity = Vector2.up * 5f;
		}
	}
	
	// hoi sinh enumerator
	IEnumerator HoiSinh ()
	{
		// Blinks alpha between 0.8 and 1 in 0.1 s steps, then lifts the player, revives it and
		// turns physics back on.
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.1f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		// With no lives left posx is 15, so the player is moved 15 right and 10 up; otherwise only
		// 10 up.
		int posx = (slMang == 0)?15:0;
		this.transform.position = new Vector3(this.transform.position.x +posx,this.transform.position.y+10,this.transform.position.z);
		anim.Play ("IDE");
		isDie = false;
		GetComponent<Rigidbody2D>().isKinematic = false;
		okChem = false;
		newFeed = true;
		
	}

	/// <summary>
	/// Sixteen 0.2 s waits, about 3.2 s of flicker, before okChem turns trigger handling back on.
	/// </summary>
	IEnumerator JustSpawn ()
	{
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,0.8f);
		yield return new WaitForSeconds(0.2f);
		GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1);
		yield return new WaitForSeconds(0.2f);
		okChem = true;
	}
}
