/*
 * Enumerates five extra sound identifiers with explicit values zero to four.
 */
using UnityEngine;

public enum OtherSound
{
	 BomRoi = 0, Coli = 1, Item = 2, XeChay = 3, Biker = 4
}
