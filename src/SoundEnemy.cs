/*
 * Ten enemy sound identifiers with explicit values zero through nine.
 */
using UnityEngine;

public enum SoundEnemy
{
   
        Die=0,
        Die3=1,
        Boom=2,
        Fire=3,
        Rocket=4,
        TankNo=5,
        Die1=6,
        Die2=7,
        Awsome=8,
        Trap=9

}
