using UnityEngine;

/// <summary>
/// The tutorial runs while this controller is enabled; StopTut tells moveDown1 when it has ended.
/// </summary>
public class TutorialController : MonoBehaviour
{
    public static bool StopTut;

    void OnEnable()
    {
        StopTut = false;
    }

    void OnDisable()
    {
        StopTut = true;
    }
}
