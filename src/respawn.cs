/*
 * Clicking this object asks PlayerControll to show the rewarded video.
 */
using UnityEngine;

public class respawn : MonoBehaviour {
	public PlayerControll pc;


	void OnMouseDown(){
		pc.showVideoAds ();
	}
}
