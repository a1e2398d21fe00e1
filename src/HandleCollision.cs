/*
 * Tracks the player's health, lives, grenades and long-gun ammo, and drives death, respawn and
 * game over. Health runs from 1 down to 0 and is shown as the fill of the hp image. Each death
 * takes one of the Mang lives and turns off the controls. HoiSinh brings the player back while
 * lives remain. With no lives left it shows a video ad if one is ready, and then GameOver slides
 * in the end-screen buttons. A rewarded ad from showVideoAds grants one more life and runs HoiSinh
 * again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class HandleCollision : MonoBehaviour
{
    public GameObject SortGun;
    public GameObject LongGun;
    public GameObject Foot;
    public PlayerLonggun lg;
    public Player pl;
    public int slBom;
    public GameObject Bom;
    public int Dan22;
    public int Dan31;
    public Text slMang;
    public Text slDan;
    public Text slBoom;
    public Button hp;

    private float helth;
    private bool isDie;
    public int Mang;
    private HandleSound hd;
    public GameObject joystick;
    public GameObject canvas;
    public GameObject gOver;
    public GameObject home;
    public GameObject respawn;
    public GameObject replay;
    public GameObject rate;

    

    // Use this for initialization
    void Start()
    {
        // Storing "mang" and clearing "isRespawn" means the first game over offers the respawn
        // button.
        slBom = 15;
        helth = 1;
        isDie = false;
        Mang = 5;
        slMang.text = "x" + Mang;
        slDan.text = "xxx";
        slBoom.text = "x" + slBom;
        hd = FindObjectOfType(typeof(HandleSound)) as HandleSound;
        PlayerPrefs.SetInt("mang", Mang);
        PlayerPrefs.SetInt("isRespawn", 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDie)
        {
            // The grenade count drops at once, but the throw comes 0.02 seconds later through
            // Invoke. Invoke finds NemBoom by its name, so renaming that method breaks throwing.
            if (CFInput.GetButtonDown("Fire2") && slBom > 0 && !isDie)
            {
                slBom--;
                slBoom.text = "X" + slBom;
                Invoke("NemBoom", 0.02f);
            }
            // Running out of the ammo of the long gun in hand switches back to the short gun.
            if((lg.Soc ? Dan22 : Dan31) <= 0)
            {
                if(lg.enabled)
                {
                    // Child 0 is turned back on and child 3 off, and PlayerLonggun is swapped back
                    // to Player.
                    transform.GetChild(0).gameObject.SetActive(true);
                    transform.GetChild(3).gameObject.SetActive(false);
                    GetComponent<PlayerLonggun>().enabled = false;
                    GetComponent<Player>().enabled = true;
                }
            }
         }
        // The player is kept within 6 units of the camera on x. For example, with the camera at
        // 20, a player at 12 is moved to 14. z is forced to 0.
        if(transform.position.x < Camera.main.transform.position.x - 6)
        {
            transform.position = new Vector3(Camera.main.transform.position.x-6, transform.position.y,0);
        }
        if(transform.position.x > Camera.main.transform.position.x + 6)
        {
            transform.position = new Vector3(Camera.main.transform.position.x+6, transform.position.y, 0);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The time scale is reset to 1 before loading, so the intro scene never starts paused.
            Time.timeScale = 1;
            Application.LoadLevel("introGame");
        }
        
    }

    private void OnTriggerEnter2D(Collider2D coli)
    {
        if (!isDie)
        {
            switch (coli.gameObject.tag)
            {
                // The long gun sets Soc false and loads 150 rounds into Dan31. The rocket sets Soc
                // true and loads 30 into Dan22. Both swap the Player control for PlayerLonggun.
                case "itemLongGun":
                    SortGun.SetActive(false);
                    LongGun.SetActive(true);
                    pl.enabled = false;
                    lg.enabled = true;
                    lg.Soc = false;
                    Dan31 = 150;
                    slDan.text = "x" + Dan31;
                    Destroy(coli.gameObject);
                    break;
                case "itemRocket":
                    SortGun.SetActive(false);
                    LongGun.SetActive(true);
                    pl.enabled = false;
                    lg.enabled = true;
                    lg.Soc = true;
                    Dan22 = 30;
                    slDan.text = "x" + Dan22;
                    Destroy(coli.gameObject);
                    break;
                case "DanDich":
                case "BomRoi":
                case "Trap":
                case "biker":
                    // Each of these hits costs 0.15 health. From 1, six hits leave 0.1 and the
                    // seventh drops it to -0.05, which kills.
                    helth -= 0.15f;
                    hp.image.fillAmount = helth;
                    break;
                case "BoxDie":
                    // BoxDie kills outright without updating the health bar.
                    helth = 0;
                    break;
            }
            // isDie is set here and checked at the top, so a death is handled once per life.
            if (helth <= 0)
            {
                if (PlayerPrefs.GetInt("sound") == 0)
                {
                    hd.ControllPlayer(SoundPlayer.Die);
                }
                Mang--;
                isDie = true;
                slMang.text = "x" + Mang;
                // Children 0 to 3 are hidden and the body's own sprite plays "idle", while Player,
                // PlayerLonggun and Fire3Z are all disabled.
                for(int a = 0;a< 4; a++)
                {
                    transform.GetChild(a).gameObject.SetActive(false);
                }
                GetComponent<SpriteRenderer>().enabled = true;
                GetComponent<Animator>().enabled = true;
                GetComponent<Animator>().Play("idle");
                GetComponent<Player>().enabled = false;
                GetComponent<PlayerLonggun>().enabled = false;
                GetComponent<Fire3Z>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Called by the OtoNo component when the vehicle reaches its finish. It puts the player back
    /// on foot with the short gun and gravity 2, and hides the body sprite.
    /// </summary>
    public void OtoNo()
    {
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            hd.ControllEnemy(SoundEnemy.TankNo);
        }
        SortGun.SetActive(true);
        LongGun.SetActive(false);
        Foot.SetActive(true);
        pl.enabled = true;
        lg.enabled = false;
        lg.Soc = false;
        GetComponent<Fire3Z>().enabled = false;
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<Rigidbody2D>().gravityScale = 2;
    }

    void NemBoom()
    {
        GameObject Boom = (GameObject)Instantiate(Bom, transform.position, Quaternion.identity);
        // The throw velocity is 8 times the offset from the player to child 4. An offset of (0.5,
        // 0.5) gives (4, 4).
        Boom.GetComponent<Rigidbody2D>().velocity = (transform.GetChild(4).position - transform.position)*8;

    }
 
    void HoiSinh()
    {
        if (Mang > 0)
        {
            // The player drops back in at the camera's x and height 10. It comes back with full
            // health and the short gun. Grenades are set to 20, while the game starts with 15.
            transform.position = new Vector3(Camera.main.transform.position.x, 10f, transform.position.z);
            helth = 1f;
            hp.image.fillAmount = helth;
            isDie = false;
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponent<Animator>().enabled = false;
            GetComponent<Player>().enabled = true;
            GetComponent<PlayerLonggun>().enabled = false;
            GetComponent<Fire3Z>().enabled = false;
            pl.JustSpawn();
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(1).gameObject.SetActive(true);
            canvas.SetActive(true);
            PlayerPrefs.SetInt("mang", Mang);
            slDan.text = "xxx";
            slBom = 20;
            slBoom.text = "x" + slBom;
        }
        else
        {
            isDie = true;
            // With no lives left, a ready video ad plays first and GameOver runs from its
            // callback. Otherwise GameOver starts at once.
            if (Advertisement.isSupported && Advertisement.IsReady())
            {
                ShowOptions options = new ShowOptions();
                options.resultCallback = HandleShowResult;
                Advertisement.Show("video", options);
            }
            else
            {
                StartCoroutine(GameOver());
            }
        }
    }
    public void showVideoAds()
    {
        if (Advertisement.isSupported && Advertisement.IsReady())
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult2;
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void HandleShowResult(ShowResult result)
    {
        // Skipped and Failed have no body, so they fall into the Finished case and every result
        // leads to GameOver.
        switch (result)
        {
            case ShowResult.Skipped:
            case ShowResult.Failed:


            case ShowResult.Finished:
                StartCoroutine(GameOver());
                break;
        }
    }
    void HandleShowResult2(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Skipped:
            case ShowResult.Failed:


            case ShowResult.Finished:
                    // One life is granted and the four end-screen buttons are parked 8 left of and
                    // 5.5 above their parent. "isRespawn" is set to 1 so a later GameOver leaves
                    // the respawn button off. HoiSinh then takes its revive branch because Mang is
                    // 1.
                    Mang = 1;
                    slMang.text = "x" + Mang;
                    gOver.SetActive(false);
                    Vector3 hidePos = new Vector3(home.transform.parent.position.x - 8f, home.transform.parent.position.y + 5.5f, 0);
                    rate.transform.position = hidePos;
                    replay.transform.position = hidePos;
                    respawn.transform.position = hidePos;
                    home.transform.position = hidePos;
                    PlayerPrefs.SetInt("isRespawn", 1);
                    joystick.SetActive(true);
                    HoiSinh();
                break;
        }
    }

    IEnumerator GameOver()
    {
        isDie = true;
        joystick.SetActive(false);
        canvas.SetActive(false);
        gOver.SetActive(true);
        // The buttons slide in 0.1 seconds apart to y parent - 2.45 and x offsets of -3.8, -1.25,
        // 1.25 and 3.78. The respawn button is skipped if a respawn was already used.
        iTween.MoveTo(home, iTween.Hash("x", home.transform.parent.position.x - 3.8f, "y", home.transform.parent.position.y - 2.45f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.1f);
        if(PlayerPrefs.GetInt("isRespawn") == 0)
        {
            iTween.MoveTo(respawn, iTween.Hash("x", home.transform.parent.position.x - 1.25f, "y", home.transform.parent.position.y - 2.45f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
            yield return new WaitForSeconds(0.1f);
        }
        iTween.MoveTo(replay, iTween.Hash("x", home.transform.parent.position.x + 1.25f, "y", home.transform.parent.position.y - 2.45f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(rate, iTween.Hash("x", home.transform.parent.position.x+3.78f, "y", home.transform.parent.position.y-2.45f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.1f);
    }

}
