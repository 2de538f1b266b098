using UnityEngine;

public class DelegateTest : MonoBehaviour {
    public delegate void OnButtonPressed();
   public static event OnButtonPressed OBP;
    // Use this for initialization
    void Start()
    {
       
        
    }

    // Update is called once per frame
    void Update () {
	
	}

    public void CallDelegate()
    {
        // Runs every handler added by the register scripts, in subscription order.
        OBP?.Invoke();
    }
}
