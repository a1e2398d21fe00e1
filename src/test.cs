using UnityEngine;
using SDK.Common;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Public so Unity can wire it as a UI event callback; hehe below is private and cannot be.
    /// </summary>
    public void even() {
        Debug.Log("hihi");
    }

    void hehe() {
        Debug.Log("hehe");
    }
}
