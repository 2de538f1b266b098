using UnityEngine;

public class AutoDisable : MonoBehaviour {
    public float tim;



    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        // Each enable schedules one call that hides this object tim seconds later.
        Invoke("dis", tim);
       
    }

    void dis()
    {
        gameObject.SetActive(false);
    }

}
