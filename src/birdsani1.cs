/*
 * Shows and restarts a group of tweened objects while rct's world height is under limit, and hides
 * them once it rises above.
 */
using UnityEngine;
using DG.Tweening;

public class birdsani1 : MonoBehaviour {
    public RectTransform rct;
    public GameObject[] inImgs;
    public float limit;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // inImgs[0] stands for the whole group. When the height equals limit exactly, neither
        // branch runs and nothing changes.
        if (rct.position.y < limit && !inImgs[0].activeInHierarchy)
        {
            for (int i = 0; i < inImgs.Length; i++)
            {
                inImgs[i].SetActive(true);
                inImgs[i].GetComponent<DOTweenAnimation>().DORestart();

            }

        }
        else if (rct.position.y > limit && inImgs[0].activeInHierarchy)
        {
            for (int i = 0; i < inImgs.Length; i++)
            {
                  inImgs[i].SetActive(false);
            }
        }

    }
}
