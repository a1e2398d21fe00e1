/*
 * Title-screen play button. Start runs one-time setup guarded by the static countPlay: ads when
 * supported, then the SDK objects, their handlers and startSDK. Every Start plays the intro: the
 * logo grows, then three shots appear, each with a gun sound and a camera shake. A click runs
 * start, which drops rate, this button and sound in turn, sets ReadyPlayer.run midway, then loads
 * map1.
 */
using UnityEngine;
using System.Collections;
using SDK.Api;
using System.Collections.Generic;
using UnityEngine.Advertisements;
public class btnplay : MonoBehaviour {
	public GameObject rate;
	public GameObject sound;
	public GameObject Logo;
	public GameObject Shot1;
	public GameObject Shot2;
	public GameObject Shot3;
	bool scale;
	public AudioClip press;
	public AudioClip GunShot;
	private GAControl gaControl;
	/// <summary>
	/// Static fields outlive scene reloads; countPlay only moves from 0 to 1, so setup runs once
	/// per app run.
	/// </summary>
	static BannerAdControl bannerAdControl;
	private static SDKControl sdkControl = null;
	static int countPlay = 0;
	// Use this for initialization
	void Start () {
		scale = true;
		if (countPlay == 0) {
			if (Advertisement.isSupported) {
				Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
			}
			sdkControl = new SDKControl();
			// gaControl is per instance and set only here, on the same instance whose handlers are
			// subscribed below.
			gaControl = new GAControl();
			// Handlers are attached before startSDK is called, so they are in place while it runs.
			sdkControl.SDKFinishedListener += new System.EventHandler<System.EventArgs>(HandleSDKFinished);
			sdkControl.SDKFinishedExcuteListener += new System.EventHandler<System.EventArgs>(HandleSDKFinishedExcute);
			sdkControl.SDKErrorListener += new System.EventHandler<System.EventArgs>(HandleSDKError);
			sdkControl.startSDK();
			countPlay += 1;
		}
		
		StartCoroutine(EfLoad());
	}
	IEnumerator EfLoad()
	{
		iTween.ScaleTo(Logo, iTween.Hash("x",1.2f,"y",1.2f,"time",1,"easetype",iTween.EaseType.easeInQuart));
		// 1.3 s lets the 1 s logo tween finish before the first shot appears.
		yield return new WaitForSeconds (1.3f);
		Shot1.SetActive (true);
		AudioSource.PlayClipAtPoint (GunShot, transform.position);
		StartCoroutine (RungManHinh ());
		yield return new WaitForSeconds (0.5f);
		Shot2.SetActive (true);
		AudioSource.PlayClipAtPoint (GunShot, transform.position);
		StartCoroutine (RungManHinh ());
		yield return new WaitForSeconds (0.5f);
		Shot3.SetActive (true);
		AudioSource.PlayClipAtPoint (GunShot, transform.position);
		StartCoroutine (RungManHinh ());
	}
	IEnumerator RungManHinh()
	{
		int i = 0;
		// Three random offsets within ±0.2 on x and y, 0.05 s apart, about 0.15 s of shake in all.
		while (i < 3) {
			iTween.MoveTo(Camera.main.gameObject,iTween.Hash("x",Random.Range(-0.2f,0.2f),"y",Random.Range(-0.2f,0.2f),"time",0.02f,"easetype",iTween.EaseType.easeInElastic));
			yield return new WaitForSeconds (0.05f);
			i++;
		}
		// Snaps the camera to (0, 0, -10) rather than to wherever it began.
		Camera.main.transform.position = new Vector3 (0,0,-10);
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			// sdkControl is static, so later instances of this button reuse the object made on
			// first setup.
			sdkControl.exitApp();
		}
	}
	void OnMouseDown()
	{
		if (PlayerPrefs.GetInt ("sound") == 0) {
				}
		StartCoroutine ("start");
	}
	IEnumerator start()
	{
		// Each button rises to y -1 over 0.5 s, then sinks to -1.8 while fading out; the next one
		// starts 0.1 s after the previous begins sinking.
		iTween.MoveTo (rate.gameObject, iTween.Hash("y",-1f,"time",0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (rate.gameObject, iTween.Hash("y",-1.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.ColorTo (rate.gameObject, new Color (1, 1, 1, 0), 0.5f);
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (gameObject, iTween.Hash("y",-1f,"time",0.5f,"easetype",iTween.EaseType.linear));

		yield return new WaitForSeconds (0.5f);
		// Raised as this button starts sinking, so ReadyPlayer plays LetGo while the buttons are
		// still leaving.
		ReadyPlayer.run = true;
		iTween.MoveTo (gameObject, iTween.Hash("y",-1.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.ColorTo (gameObject, new Color (1, 1, 1, 0), 0.5f);
		yield return new WaitForSeconds (0.1f);
		iTween.MoveTo (sound.gameObject, iTween.Hash("y",-1f,"time",0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		iTween.MoveTo (sound.gameObject, iTween.Hash("y",-1.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.ColorTo (sound.gameObject, new Color (1,1,1,0), 0.5f);
		// The scene loads 2.2 s after the click: 0.5 + 0.1 + 0.5 + 0.1 + 0.5 + 0.5.
		yield return new WaitForSeconds (0.5f);
		Application.LoadLevel ("map1");
	}
	/// <summary>
	/// Single-step sink and fade to y -1.3 over 0.5 s.
	/// </summary>
	void fadeRate()
	{
		iTween.MoveTo (rate.gameObject, iTween.Hash("y",-1.3f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.ColorTo (rate.gameObject, new Color (1, 1, 1, 0), 0.5f);
	}
	void fadePlay()
	{
		iTween.MoveTo (gameObject, iTween.Hash("y",-1.3f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.ColorTo (gameObject, new Color (1, 1, 1, 0), 0.5f);
	}
	void fadeSound()
	{
		iTween.MoveTo (sound.gameObject, iTween.Hash("y",-1.3f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.ColorTo (sound.gameObject, new Color (1, 1, 1, 0), 0.5f);
	}
	public void HandleSDKFinished (object sender, System.EventArgs args) {
		
	}
	public void HandleSDKFinishedExcute(object sender, System.EventArgs args){ 
		// bannerAdControl is static and replaced with a new object each time this handler runs.
		gaControl.trackAppView ();
		bannerAdControl = new BannerAdControl();
		bannerAdControl.setBannerAdListener();
		bannerAdControl.loadBannerAd();
	}
	public void HandleSDKError(object sender, System.EventArgs args){
		
	}
	public void HandleLBActivityResult(object sender, LBListenerEventAgr args) {
	}
}
