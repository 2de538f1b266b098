using UnityEngine;

/// <summary>
/// Sits on the activator placed under each hurdle and shows or hides that hurdle.
/// </summary>
public class Hurdlesactivation : MonoBehaviour
{
    public GameObject gmb;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "hurdleactivator")
            gmb.SetActive(true);
        else if (other.tag == "hurdledisabler")
            gmb.SetActive(false);
    }
}
