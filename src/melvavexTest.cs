using UnityEngine;

public class melvavexTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        // Logs the horizontal axis read through CnInputManager every frame.
        print(CnControls.CnInputManager.GetAxis("Horizontal"));
	}
}
