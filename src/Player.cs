/*
 * Controls the on-foot player, built from head and foot children that each have an Animator.
 * Update turns input into the sttHead and sttFoot codes and plays the matching clip by name every
 * frame. FixedUpdate's ground probe sets isJumpt, which gates the walking animations, crouching
 * and jumping. Fire buttons show point or pointUp, and short coroutines restore the pose after
 * release. A check trigger touched while grounded hands control to Fire3Z, whose Jump hands it
 * back; isDie or pause freezes all input handling.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

public class Player : MonoBehaviour
{
    Animator head;
    Animator foot;
    GameObject Dau;
    GameObject Chan;
    public GameObject point;
    public GameObject pointUp;
    int sttHead;

    int sttFoot;
    bool fire;
    bool nem;
    /// <summary>
    /// Public and static, so it is one value shared by every Player and readable from other
    /// classes; true while aiming up.
    /// </summary>
    public static bool direcUp;
    GameObject checkGround;

    /// <summary>
    /// True while the ground probe in FixedUpdate overlaps layer 13; the walking animations, the
    /// crouch and the jump all require it.
    /// </summary>
    bool isJumpt = false;

    bool isNgoi;

    float speed;

    /// <summary>
    /// Set while inside an enemy trigger; turns a Fire1 press into head state 6 instead of a shot.
    /// </summary>
    bool Chem;
    bool stt = true;
    public GameObject in1;
    bool isDie;
    bool okChem;
    bool first = true;
    HandleSound hd;
    HeadPlayer hp;
    bool hihi;
    bool pause;
    bool Gv;
    bool colgr;
    bool isFire;
    /// <summary>
    /// Set while walking; makes the next ground contact switch both animators to running.
    /// </summary>
    bool tiepdat;

    void Start()
    {
        // Child order matters: children 0 and 1 carry the head and foot Animators, and child 2 is
        // the ground probe.
        Dau = transform.GetChild(0).gameObject;
        Chan = transform.GetChild(1).gameObject;
        checkGround = transform.GetChild(2).gameObject;
        head = transform.GetChild(0).GetComponent<Animator>();
        foot = transform.GetChild(1).GetComponent<Animator>();
        direcUp = false;
        isNgoi = false;
        Chem = false;
        isDie = false;
        okChem = true;

        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
        hp = FindObjectOfType(typeof(HeadPlayer)) as HeadPlayer;
        
        PlayerPrefs.SetInt("isRe", 0);

    }

    void Update()
    {
        if (!isDie && !pause)
        {
            // States 4 and 9 share the fire clip; a code outside 0 to 10 plays nothing new on the
            // head.
            switch (sttHead)
            {
                case 0: head.Play("DungIm"); break;
                case 1: head.Play("CamSungChay"); break;
                case 2: head.Play("NgoiIm"); break;
                case 3: head.Play("Nhay"); break;
                case 4: head.Play("fire"); break;
                case 5: head.Play("GioSungLenTren"); break;
                case 6: head.Play("DapChao"); break;
                case 7: head.Play("NemBoom"); break;
                case 8: head.Play("BanLenTren"); break;
                case 9: head.Play("fire"); break;

                case 10: head.Play("FireSit"); break;

            }
            switch (sttFoot)
            {
                case 0: foot.Play("IDLE"); break;
                case 1: foot.Play("Chay"); break;
                case 2: foot.Play("Ngoi"); break;
                case 3: foot.Play("Nhay"); break;
                case 4: foot.Play("NgoiBan"); break;
            }

            if (CFInput.GetAxis("Horizontal") != 0)
            {
                // Aiming up or crouching needs Vertical past 0.5 while Horizontal is also
                // non-zero; pure vertical input reaches neither branch.
                if (CFInput.GetAxis("Vertical") > 0.5)
                {
                    speed = 0f;
                    sttFoot = 0;
                    direcUp = true;
                    isNgoi = false;
                    if (!fire)
                    {
                        sttHead = 5;
                    }
                }
                else if (CFInput.GetAxis("Vertical") < -0.5)
                {
                    if (isJumpt)
                    {
                        if (!isFire)
                        {
                            sttHead = 2;
                        }
                        isNgoi = true;
                        sttFoot = isFire ? 4 : 2;
                    }

                    // The crouch collider is set even in the air, while the crouch animation only
                    // changes when grounded.
                    GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.58f);
                    GetComponent<BoxCollider2D>().offset = new Vector2(0f, -0.05f);

                }
                else
                {
                    direcUp = false;
                    // Movement is in local space, so the rotation set at the end of Update decides
                    // which world direction left means.
                    transform.Translate(Vector3.left * 3 * Time.deltaTime);
                    GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.7f);
                    GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.03f);
                    if (isJumpt)
                    {
                        if (!fire)
                        {
                            sttHead = 1;
                        }
                        sttFoot = 1;
                    }
                    tiepdat = true;
                    isNgoi = false;

                }
            }
            // Only full release of both axes resets to idle; any leftover value on either axis
            // skips this block.
            if (CFInput.GetAxis("Horizontal") == 0 && CFInput.GetAxis("Vertical") == 0)
            {
                speed = 0f;
                direcUp = false;
                isNgoi = false;

                if (isJumpt)
                {
                    GetComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.7f);
                    GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0.03f);
                    sttFoot = 0;
                }
                if (!isFire)
                {
                    if (isJumpt)
                    {
                        sttHead = 0;
                    }
                    tiepdat = false;


                }
            }

            //Ban sung
            if (CFInput.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.Space))
            {
                isFire = true;
                if (!Chem)
                {

                    // Up aim picks 8, otherwise 4; crouching then overrides these with 10 and foot
                    // state 4.
                    sttHead = direcUp ? 8 : 4;


                    sttHead = isNgoi ? 10 : sttHead;
                    sttFoot = isNgoi ? 4 : sttFoot;

                    if (!direcUp)
                    {
                        point.SetActive(true);
                    }
                    else
                    {
                        pointUp.SetActive(true);
                    }
                }
                else
                {
                    sttHead = 6;
                }
                fire = true;



            }



            // Release hides both fire points and restores the pose after 0.05 s, or after 1 s when
            // Chem is set at release.
            if (CFInput.GetButtonUp("Fire1") || Input.GetKeyUp(KeyCode.Space))
            {
                point.SetActive(false);
                pointUp.SetActive(false);
                if (!Chem)
                {
                    StartCoroutine("idle");
                }
                else
                {
                    StartCoroutine("DapChaoXong");
                }
            }

            if (CFInput.GetButtonDown("Jump") && !isDie)
            {
                stt = true;
                // Only a grounded press sets the upward speed of 10.
                if (isJumpt && isDie == false)
                {
                    GetComponent<Rigidbody2D>().velocity = Vector2.up * 10;
                }
            }

            // nem keeps FixedUpdate from switching to the jump pose while the throw animation
            // plays.
            if (CFInput.GetButtonDown("Fire2"))
            {
                isFire = true;
                nem = true;
                sttHead = 7;
            }

            if (CFInput.GetButtonUp("Fire2"))
            {
                isFire = false;
                StartCoroutine("NemBoomXong");
            }

            if (CFInput.GetAxis("Horizontal") > 0)
            {
                transform.localRotation = new Quaternion(0, 180, 0, 0);
            }
            else if (CFInput.GetAxis("Horizontal") < 0)
            {
                transform.localRotation = new Quaternion(0, 0, 0, 0);
            }

        }
    }

    /// <summary>
    /// Strict on both ends: Between(5, 0, 10) is true, and Between(0, 0, 10) is false.
    /// </summary>
    bool Between(float a, float b, float c)
    {
        if (a > b && a < c)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    private void HandleShowResult(ShowResult result)
    {
        // Each of the three results starts the same GameOver coroutine by name.
        switch (result)
        {
            case ShowResult.Finished:
                StartCoroutine("GameOver");
                break;
            case ShowResult.Skipped:
                StartCoroutine("GameOver");
                break;
            case ShowResult.Failed:
                StartCoroutine("GameOver");
                break;
        }
    }




    void FixedUpdate()
    {
        // 1 << 13 is a mask for layer 13 only; the probe is a circle of radius 0.3 at child 2.
        if (Physics2D.OverlapCircle(checkGround.transform.position, 0.3f, 1 << 13) == null)
        {
            if (!fire)
            {
                if (!nem)
                {
                    // Reads the previous step's value: on the first airborne step isJumpt is still
                    // true, so the jump pose starts from the second step, and only when neither
                    // fire nor nem is set.
                    if (!isJumpt)
                    {
                        sttHead = 3;
                        sttFoot = 3;
                    }
                }
            }
            isJumpt = false;
            first = true;
            // The airborne collider is narrower and taller than the standing 0.4 by 0.7 one.
            GetComponent<BoxCollider2D>().offset = new Vector2(0.1f, 0f);
            GetComponent<BoxCollider2D>().size = new Vector2(0.35f, 0.8f);
            colgr = false;
        }
        else
        {
            isJumpt = true;
            // colgr resets the foot to idle only on the first grounded step after being airborne.
            if (!colgr)
            {
                sttFoot = 0;
                colgr = true;
            }
        }
    }




    void DungIm()
    {
        head.Play("DungIm");
        foot.Play("IDLE");
    }

    IEnumerator idle()
    {

        // The 0.05 s wait lets the fire pose show before returning to the up, crouch or standing
        // pose.
        yield return new WaitForSeconds(0.05f);
        isFire = false;
        fire = false;
        sttHead = direcUp ? 5 : 0;
        sttHead = isNgoi ? 2 : sttHead;
        sttFoot = isNgoi ? 2 : sttFoot;
    }

    IEnumerator NemBoomXong()
    {
        yield return new WaitForSeconds(0.05f);
        sttHead = 0;
       
        nem = false;
    }
    IEnumerator DapChaoXong()
    {
        yield return new WaitForSeconds(1);
        isFire = false;
        fire = false;
        sttHead = sttFoot = 0;
    }

    private void OnCollisionEnter2D(Collision2D coli)
    {
        if (coli.gameObject.tag == "ground")
        {
            // first is set on leaving the ground, so only the first ground contact after that
            // resets both animators.
            if (first)
            {
                sttHead = sttFoot = 0;
                first = false;
            }
            if (tiepdat)
            {
                sttHead = sttFoot = 1;
            }
            if (!okChem)
            {

            }
        }
        else if (coli.gameObject.tag == "Respawn")
        {
            // A Respawn contact turns the body kinematic, so gravity and collisions no longer move
            // it.
            GetComponent<Rigidbody2D>().isKinematic = true;

        }
    }

    private void OnTriggerStay2D(Collider2D coli)
    {
        if (coli.gameObject.tag == "enemy")
        {
            Chem = true;
        }
    }

    private void OnTriggerExit2D(Collider2D coli)
    {
        // Leaving water also clears Chem; leaving check sets gravity to 2.5, not the 2 that Fire3Z
        // sets on Jump.
        if (coli.gameObject.tag == "enemy" || coli.gameObject.tag == "water")
        {
            Chem = false;
        }
        else if (coli.gameObject.tag == "check")
        {
            GetComponent<Rigidbody2D>().gravityScale = 2.5f;
        }
    }

    private void OnTriggerEnter2D(Collider2D coli)
    {
        // Only while grounded, this swaps the head and foot children for the object's own sprite,
        // zeroes gravity and hands input to Fire3Z, the reverse of Fire3Z's Jump branch; firing
        // state is cleared first so no fire point stays visible.
        if (coli.gameObject.tag == "check" && !isJumpt)
        {
            point.SetActive(false);
            pointUp.SetActive(false);
            isFire = false;
            fire = false;
            sttFoot = sttHead = 0;
            GetComponent<SpriteRenderer>().enabled = true;
            Dau.SetActive(false);
            Chan.SetActive(false);
            GetComponent<Rigidbody2D>().gravityScale = 0;
            GetComponent<Fire3Z>().enabled = true;
            GetComponent<Player>().enabled = false;
            in1.SetActive(false);
        }
    }

    IEnumerator NhapNhay()
    {
        // Blinks between alpha 0.8 and 1 twice, 0.1 s apart.
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.8f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.8f);
        yield return new WaitForSeconds(0.1f);
        GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        GameObject[] gb = GameObject.FindGameObjectsWithTag("enemy");
        for (int i = 0; i < gb.Length; i++)
        {
            Destroy(gb[i].gameObject);
            // Moves inside the loop, so the shift adds up per enemy: three enemies move the player
            // 60 right and 30 up.
            transform.position = new Vector3(transform.position.x + 20, transform.position.y + 10, transform.position.z);

        }
        // Returns control to the head and foot animators; first = true lets the next ground
        // contact reset them, and clearing isDie resumes Update.
        GetComponent<Animator>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
        Dau.gameObject.SetActive(true);
        Chan.gameObject.SetActive(true);
        first = true;
        isDie = false;
    }

    public void JustSpawn()
    {
        // Public reset that hides both fire points and sets both animators to idle.
        point.SetActive(false);
        pointUp.SetActive(false);
        sttFoot = sttHead = 0;
    }
}
