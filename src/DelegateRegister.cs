using UnityEngine;

public class DelegateRegister : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // caller then runs whenever DelegateTest fires OBP.
        DelegateTest.OBP += caller; // += to add and -= to remove
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void caller()
    {
       print("called from delegate1");
    }
    private void OnDisable()
    {
        // Removes the handler so the static event keeps no reference to this component.
        DelegateTest.OBP -= caller;
    }
}
