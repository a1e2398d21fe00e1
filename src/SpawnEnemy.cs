/*
 * From 10 seconds on, Spawn1, Spawn2, Spawn3, Spawn4 and Bomroixuong follow each other 8 seconds
 * apart, each spawning at (6,7). Each step schedules the next only while hd.Mang is above zero.
 * MayBay appears once at 60 seconds. After the third cycle End moves CaMap and drops BomOto.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnEnemy : MonoBehaviour 
{
    public GameObject obj1;
    public GameObject obj2;
    public GameObject obj3;
    public GameObject obj4;
	public GameObject MayBay;
	public GameObject Bomroi;
	public GameObject CaMap;
	public GameObject BomOto;
	private int count;
	public HandleCollision hd;


    void Start () 
	{
		Invoke("Spawn1", 10);
		Invoke("spMayBay",60);
    }
    void Spawn1()
    {
        Instantiate(obj1, new Vector2(6, 7), Quaternion.identity);
        // Invoke finds methods by their string name, so renaming any of these methods leaves the
        // chain unable to find the next step.
        if(hd.Mang>0)
		Invoke("Spawn2", 8);
    }
    void Spawn2()
    {
        Instantiate(obj2, new Vector2(6, 7), Quaternion.identity);
		if(hd.Mang>0)
		Invoke("Spawn3", 8);
    }
    void Spawn3()
    {
        Instantiate(obj3, new Vector2(6, 7), Quaternion.identity);
		if(hd.Mang>0)
		Invoke("Spawn4", 8);
    }
    void Spawn4()
    {
        Instantiate(obj4, new Vector2(6, 7), Quaternion.identity);
		if(hd.Mang>0)
		Invoke("Bomroixuong", 8);
    }
	void Bomroixuong()
	{
		Instantiate (Bomroi, new Vector2(6, 7), Quaternion.identity);
		// count reaches 1 and 2 on the first two cycles, which loop back to Spawn1. On the third
		// cycle it reaches 3, so each object spawns three times before End.
		count++;
		if (count < 3 && hd.Mang > 0)
			Invoke ("Spawn1", 8);
		else 
		{
			if(hd.Mang>0)
			StartCoroutine(End());
		}
	}
	void spMayBay()
	{
		Instantiate(MayBay,new Vector3(0,10,-1),Quaternion.identity);
	}
	IEnumerator End()
	{
		yield return new WaitForSeconds (5f);
		// The move is started but not awaited, so the 1.2 second wait below places BomOto partway
		// through CaMap's 3 second slide.
		iTween.MoveTo (CaMap, iTween.Hash ("x", CaMap.transform.position.x+20, "time", 3f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (1.2f);
		Instantiate(BomOto, CaMap.transform.position, Quaternion.identity);
	}

	void Update () 
	{
		
    }
}
