/*
 * Shows and replays a group of path-animated objects while rct's world height is under 70, and
 * hides them once it rises above 70.
 */
using UnityEngine;
using DG.Tweening;

public class BalloonAni : MonoBehaviour {
    public RectTransform rct;
    public GameObject[] inImgs;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (rct.position.y < 70 && !inImgs[0].activeInHierarchy)
        {
            for (int i = 0; i < inImgs.Length; i++)
            {
                inImgs[i].SetActive(true);
                // Each object is expected to carry a DOTweenPath. Restarting it on every showing
                // replays the path from its start.
                inImgs[i].GetComponent<DOTweenPath>().DORestart();

            }
                
        }
        else if (rct.position.y > 70 && inImgs[0].activeInHierarchy)
        {
            for (int i = 0; i < inImgs.Length; i++)
            {
                  inImgs[i].SetActive(false);
            }
        }

    }
}
