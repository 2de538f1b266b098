using UnityEngine;

/// <summary>
/// Holds only empty Start and LateUpdate methods.
/// </summary>
public class demo : MonoBehaviour {

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
	}
}
