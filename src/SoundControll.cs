/*
 * Plays the clip that matches a soundEnem value once at this object's position through
 * PlayClipAtPoint; a value with no case plays nothing. RocketControll finds this object with
 * FindObjectOfType.
 */
using UnityEngine;
public class SoundControll : MonoBehaviour {
	public AudioClip crepDie,bikerDie,crepVisible,pilotDie,rocket;
	public void PlaySoundEnemy(soundEnem s){
		switch (s) {
		case soundEnem.crepDie:
			AudioSource.PlayClipAtPoint (crepDie, transform.position);
			break;
		case soundEnem.bikerDie:
			AudioSource.PlayClipAtPoint (bikerDie, transform.position);
			break;
		case soundEnem.crepVisible:
			AudioSource.PlayClipAtPoint (crepVisible, transform.position);
			break;
		case soundEnem.pilotDie:
			AudioSource.PlayClipAtPoint (pilotDie, transform.position);
			break;
		case soundEnem.rocket:
			AudioSource.PlayClipAtPoint (rocket, transform.position);
			break;
		}
	}
}
