using UnityEngine;

public class DelegateRegister2 : MonoBehaviour {

    // Use this for initialization
    void Start () {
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
