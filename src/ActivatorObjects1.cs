/*
 * Shows or hides a group of objects each late frame, depending on whether rct's world height is
 * below or above 3075.
 */
using UnityEngine;

public class ActivatorObjects1 : MonoBehaviour {
    public RectTransform rct;
    public GameObject[] inImgs;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // inImgs[0] stands for the whole group, so it must exist. At exactly 3075 neither branch
        // runs and nothing changes.
        if (rct.position.y < 3075 && !inImgs[0].activeInHierarchy)
        {
            for (int i = 0; i < inImgs.Length; i++)
            {
                inImgs[i].SetActive(true);
            }
        }
        else if (rct.position.y > 3075 && inImgs[0].activeInHierarchy)
        {
            for (int i = 0; i < inImgs.Length; i++)
            {
                if (inImgs[i].activeInHierarchy)
                {
                    inImgs[i].SetActive(false);
                }
            }
        }
    }
}
