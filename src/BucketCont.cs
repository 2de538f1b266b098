using UnityEngine;
using DG.Tweening;

public class BucketCont : MonoBehaviour {
    public RectTransform rct;
    public GameObject[] inImgs;
    public Vector3[] pos;

    public Transform Bucket;
    public Transform wedge;
    bool bucketMoved;
    // Use this for initialization

    public bool StaticPos;

    /// <summary>
    /// Records each element's starting local position for restoring on every showing; pos must be
    /// at least as long as inImgs.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < inImgs.Length; i++)
        {
            pos[i] = inImgs[i].transform.localPosition;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (rct.position.y < 60 && !inImgs[0].activeInHierarchy)
        {
            for (int i = 0; i < inImgs.Length; i++)
            {
                inImgs[i].SetActive(true);
                // Reset position and rotation, undoing movement from the previous showing.
                inImgs[i].transform.localPosition = pos[i];
                inImgs[i].transform.localRotation = Quaternion.identity;

            }
            // bucketMoved limits the bucket move to once per showing; it is cleared when the group
            // hides.
            if (!bucketMoved)
            {
                int bucketX;
                if (StaticPos)
                {
                    bucketX = Random.Range(-266, -268);
                }
                else
                {
                    // Integer Range excludes the upper bound, so bucketX falls in -266 to 54.
                    bucketX = Random.Range(-266, 55);
                }
                
                Bucket.localPosition = new Vector3(bucketX, Bucket.localPosition.y, Bucket.localPosition.z);
                // The wedge stays 30 units left of the bucket, e.g. bucket at -100 puts the wedge
                // at -130.
                wedge.localPosition = new Vector3(bucketX-30, wedge.localPosition.y, wedge.localPosition.z);
                bucketMoved = true;
            }
                
        }
        else if (rct.position.y > 60 && inImgs[0].activeInHierarchy)
        {
            for (int i = 0; i < inImgs.Length; i++)
            {
                if (inImgs[i].activeInHierarchy)
                    inImgs[i].SetActive(false);
                bucketMoved = false;
            }
        }

    }
}
