using UnityEngine;

public class DelegateRegister2 : MonoBehaviour {

    // Subscribes on each enable, so a register that was disabled runs again once re-enabled.
    void OnEnable () {
        // caller2 then runs whenever DelegateTest fires OBP.
        DelegateTest.OBP += caller2;
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void caller2()
    {
        print("called from delegate2");
    }
    private void OnDisable()
    {
        // Removes the handler so the static event keeps no reference to this component.
        DelegateTest.OBP -= caller2;
    }
}
