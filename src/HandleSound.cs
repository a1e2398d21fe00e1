/*
 * Holds the game's audio clips and plays them on request: three methods each map a value of their
 * own enum to one clip and play it once at this object's position through
 * AudioSource.PlayClipAtPoint. Every caller in these files checks the sound preference before
 * calling; the methods themselves do not.
 */
using UnityEngine;


public class HandleSound : MonoBehaviour
{
    public AudioClip PlayerDie;
    public AudioClip PlayerFire;
    public AudioClip PlayerBoom;
    public AudioClip DapChao;
    public AudioClip SocRo;
    public AudioClip Dan43;
    public AudioClip EnemyDie;
    public AudioClip EnemyDie1;
    public AudioClip EnemyDie2;
    public AudioClip EnemyBoom;
    public AudioClip EnemyFire;
    public AudioClip EnemyTankNo;
    public AudioClip Trap;
    public AudioClip BomRoi;
    public AudioClip Coli;
    public AudioClip Item;
    public AudioClip XeChay;
    public AudioClip Biker;
    // Use this for initialization
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent, so sound starts on until a non-zero
        // value is saved; this class only ever enables the AudioSource and never disables it.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            GetComponent<AudioSource>().enabled = true;
        }
    }
    
    /// <summary>
    /// Any value without a case falls through the switch and plays nothing; PlayClipAtPoint creates
    /// a temporary source for each call, so overlapping sounds do not cut each other off.
    /// </summary>
    public void ControllPlayer(SoundPlayer s)
    {
        switch (s)
        {

            case SoundPlayer.Die:
                AudioSource.PlayClipAtPoint(PlayerDie, transform.position);
                break;
            case SoundPlayer.NemBom:
                AudioSource.PlayClipAtPoint(PlayerBoom, transform.position);
                break;
            case SoundPlayer.Fire:
                AudioSource.PlayClipAtPoint(PlayerFire, transform.position);
                break;
            case SoundPlayer.DapChao:
                AudioSource.PlayClipAtPoint(DapChao, transform.position);
                break;
            case SoundPlayer.SocRo:
                AudioSource.PlayClipAtPoint(SocRo, transform.position);
                break;
            case SoundPlayer.Dan43:
                AudioSource.PlayClipAtPoint(Dan43, transform.position);
                break;
        }
    }

    /// <summary>
    /// Same pattern as ControllPlayer for sounds that belong to neither the player nor an enemy;
    /// the clip plays at this object's position, not at the position of whatever caused it.
    /// </summary>
    public void OtherSounds(OtherSound s)
    {
        switch (s)
        {
            case OtherSound.BomRoi:
                AudioSource.PlayClipAtPoint(BomRoi, transform.position);
                break;
            case OtherSound.Coli:
                AudioSource.PlayClipAtPoint(Coli, transform.position);
                break;
            case OtherSound.Item:
                AudioSource.PlayClipAtPoint(Item, transform.position);
                break;
            case OtherSound.XeChay:
                AudioSource.PlayClipAtPoint(XeChay, transform.position);
                break;
            case OtherSound.Biker:
                AudioSource.PlayClipAtPoint(Biker, transform.position);
                break;
        }
    }
    
    /// <summary>
    /// Enemy sounds follow the same mapping; EnemyDie, EnemyDie1 and EnemyDie2 are separate cases,
    /// so the caller picks the variant.
    /// </summary>
    public void ControllEnemy(SoundEnemy s)
    {
        switch (s)
        {
            case SoundEnemy.Boom:
                AudioSource.PlayClipAtPoint(EnemyBoom, transform.position);
                break;
            case SoundEnemy.Die:
                AudioSource.PlayClipAtPoint(EnemyDie, transform.position);
                break;
            case SoundEnemy.Die1:
                AudioSource.PlayClipAtPoint(EnemyDie1, transform.position);
                break;
            case SoundEnemy.Die2:
                AudioSource.PlayClipAtPoint(EnemyDie2, transform.position);
                break;
            case SoundEnemy.Fire:
                AudioSource.PlayClipAtPoint(EnemyFire, transform.position);
                break;
            case SoundEnemy.TankNo:
                AudioSource.PlayClipAtPoint(EnemyTankNo, transform.position);
                break;
            case SoundEnemy.Trap:
                AudioSource.PlayClipAtPoint(Trap, transform.position);
                break;
        }
    }
}
