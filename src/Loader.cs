using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Invoke("ld", 1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ld()
    {
        // Loads build index 1 one second after start; that scene must be in the build list.
        SceneManager.LoadScene(1);
    }

}
