/*
 * Downloads the inspector-set url once at start and logs the response text.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class TestWWW : MonoBehaviour {
	public string url;
	public Text txt;
	IEnumerator Start() {
			WWW www = new WWW(url);
			yield return www;
			Debug.Log(www.text);
		}
	}
