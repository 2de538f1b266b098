/*
 * Scrolls a RectTransform downward and, each time it passes DownLimit, lifts it by UpliftVal and
 * swaps in a new interior image. The image's difficulty comes from the shared SequenceManager's
 * next Sequence entry. Three instances are linked through other1 and other2: every pick applies
 * the same swap to all three image arrays and counters, so a prefab drawn by one strip counts as
 * used by all until the pool resets. Movement halts while CollisionChecker.killed is set.
 */
using UnityEngine;

public class moveDown : MonoBehaviour
{
    private RectTransform rct;
    public float DownLimit;
    public float UpliftVal;
    public GameObject[] interiorImgsEasy;
    int easyCounter = 0;
    public GameObject[] interiorImgsMedium;
    int mediumCounter = 0;
    public GameObject[] interiorImgsHard;
    int hardCounter = 0;
    public GameObject interiorImg;
    public SequenceManager sq;
    public float orginalYVal;
    /// <summary>
    /// The two sibling strips whose arrays and counters are updated along with this one's.
    /// </summary>
    public moveDown other1, other2;
    /// <summary>
    /// Ensures the Sequence overrides are written only once per enable.
    /// </summary>
    bool hardCodeSequence = false;
    public int downSpeed;
    public GameObject EasyParent;
    public GameObject MediumParent;
    public GameObject HardParent;
    void Awake()
    {
        
    }
    void OnEnable()
    {
        rct = GetComponent<RectTransform>();
        ChangeImage();
        // Each enable starts the strip 1200 above orginalYVal at speed 650 and clears
        // hardCodeSequence so the overrides can run again.
        GetComponent<RectTransform>().anchoredPosition = new Vector3(0, orginalYVal + 1200, 0);
        hardCodeSequence = false;
        downSpeed = 650;

    }
   
    void OnDisable()
    {
    }
    void Update()
    {
        if (!CollisionChecker.killed)
        {
            // Uses Time.fixedDeltaTime, so each frame moves the same fixed step whatever the frame
            // rate.
            rct.Translate(Vector3.down * Time.fixedDeltaTime * downSpeed);
            if (rct.localPosition.y <= DownLimit)
            {
                // Only y changes, so the strip reappears UpliftVal higher and keeps scrolling.
                rct.localPosition = new Vector3(rct.localPosition.x, rct.localPosition.y + UpliftVal, rct.localPosition.z);
                ChangeImage();
            }
        }
       
    }
    /// <summary>
    /// Replaces the current interior image with one drawn from the pool for Sequence[counter] (0
    /// easy, 1 medium, 2 hard), then advances the shared counter. Any other value destroys the old
    /// image and adds none.
    /// </summary>
    void ChangeImage()
    {
        if (interiorImg != null)
            Destroy(interiorImg);
        if (sq.Sequence[sq.counter] == 0)
        {
            if (easyCounter == interiorImgsEasy.Length)
            {
                // All three counters reset together, so the shared pool restarts for every strip
                // at once.
                easyCounter = 0; other1.easyCounter = 0; other2.easyCounter = 0;
            }

            // Random.Range's int upper bound is exclusive, so h falls in the unused region, and
            // the chosen prefab is then swapped to the end of it.
            int h = Random.Range(0, interiorImgsEasy.Length - easyCounter);
            interiorImg = Instantiate(interiorImgsEasy[h], Vector3.zero, Quaternion.identity);
            interiorImg.transform.SetParent(EasyParent.transform, false);
            GameObject t = interiorImgsEasy[interiorImgsEasy.Length-easyCounter-1];
            interiorImgsEasy[interiorImgsEasy.Length-easyCounter-1] = interiorImgsEasy[h];
            interiorImgsEasy[h] = t;
            easyCounter++;

            // The same index h is swapped in the siblings' arrays so their order matches this
            // one's.
            GameObject t1 = other1.interiorImgsEasy[other1.interiorImgsEasy.Length - other1.easyCounter - 1];
            other1.interiorImgsEasy[other1.interiorImgsEasy.Length - other1.easyCounter - 1] = other1.interiorImgsEasy[h];
            other1.interiorImgsEasy[h] = t1;
            other1.easyCounter++;

            GameObject t2 = other2.interiorImgsEasy[other2.interiorImgsEasy.Length - other2.easyCounter - 1];
            other2.interiorImgsEasy[other2.interiorImgsEasy.Length - other2.easyCounter - 1] = other2.interiorImgsEasy[h];
            other2.interiorImgsEasy[h] = t2;
            other2.easyCounter++;
        }
        else if (sq.Sequence[sq.counter] == 1)
        {
            if (mediumCounter == interiorImgsMedium.Length)
            {
                mediumCounter = 0; other1.mediumCounter = 0; other2.mediumCounter = 0;
            }

            int h = Random.Range(0, interiorImgsMedium.Length - mediumCounter);
            interiorImg = Instantiate(interiorImgsMedium[h], Vector3.zero, Quaternion.identity);
            interiorImg.transform.SetParent(MediumParent.transform, false);
            GameObject t = interiorImgsMedium[interiorImgsMedium.Length - mediumCounter - 1];
            interiorImgsMedium[interiorImgsMedium.Length - mediumCounter - 1] = interiorImgsMedium[h];
            interiorImgsMedium[h] = t;
            mediumCounter++;

            GameObject t1 = other1.interiorImgsMedium[other1.interiorImgsMedium.Length - other1.mediumCounter - 1];
            other1.interiorImgsMedium[other1.interiorImgsMedium.Length - other1.mediumCounter - 1] = other1.interiorImgsMedium[h];
            other1.interiorImgsMedium[h] = t1;
            other1.mediumCounter++;

            GameObject t2 = other2.interiorImgsMedium[other2.interiorImgsMedium.Length - other2.mediumCounter - 1];
            other2.interiorImgsMedium[other2.interiorImgsMedium.Length - other2.mediumCounter - 1] = other2.interiorImgsMedium[h];
            other2.interiorImgsMedium[h] = t2;
            other2.mediumCounter++;

        }
        else if (sq.Sequence[sq.counter] == 2)
        {
            if (hardCounter == interiorImgsHard.Length)
            {
                hardCounter = 0; other1.hardCounter = 0; other2.hardCounter = 0;
            }

            int h = Random.Range(0, interiorImgsHard.Length - hardCounter);
            interiorImg = Instantiate(interiorImgsHard[h], Vector3.zero, Quaternion.identity);
            interiorImg.transform.SetParent(HardParent.transform, false);
            GameObject t = interiorImgsHard[interiorImgsHard.Length - hardCounter - 1];
            interiorImgsHard[interiorImgsHard.Length - hardCounter - 1] = interiorImgsHard[h];
            interiorImgsHard[h] = t;
            hardCounter++;

            GameObject t1 = other1.interiorImgsHard[other1.interiorImgsHard.Length - other1.hardCounter - 1];
            other1.interiorImgsHard[other1.interiorImgsHard.Length - other1.hardCounter - 1] = other1.interiorImgsHard[h];
            other1.interiorImgsHard[h] = t1;
            other1.hardCounter++;

            GameObject t2 = other2.interiorImgsHard[other2.interiorImgsHard.Length - other2.hardCounter - 1];
            other2.interiorImgsHard[other2.interiorImgsHard.Length - other2.hardCounter - 1] = other2.interiorImgsHard[h];
            other2.interiorImgsHard[h] = t2;
            other2.hardCounter++;
        }
        // Wraps to 0 after the last entry. On the first wrap since enable it overwrites entries 1,
        // 2, 6 and 10, so Sequence needs at least 11 entries.
        if (sq.counter < sq.Sequence.Length - 1)
            sq.counter++;
        else
        {
            sq.counter = 0;
            if (hardCodeSequence == false)
            {
                sq.Sequence[1] = 2;
                sq.Sequence[2] = 1;
                sq.Sequence[6] = 1;
                sq.Sequence[10] = 2;
                hardCodeSequence = true;
            }

        }

    }
}
