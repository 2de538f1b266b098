using UnityEngine;

public class DelegateRegister : MonoBehaviour {

    // Subscribes on each enable, so a register that was disabled runs again once re-enabled.
    void OnEnable () {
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
