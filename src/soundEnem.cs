/*
 * Five enemy sound identifiers numbered zero to four, separate from SoundEnemy.
 */
using UnityEngine;
public enum soundEnem
{
    crepDie =0, bikerDie=1, crepVisible=2, pilotDie=3, rocket=4
}
