/*
 * Six player sound identifiers with explicit values zero through five.
 */
using UnityEngine;

public enum SoundPlayer
{
    Fire=0,
    Die=1, 
    NemBom=2,
    DapChao=3,
    SocRo=4,
    Dan43=5

}
