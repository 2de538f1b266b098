using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneAndURLLoader : MonoBehaviour
{

    PauseMenu m_PauseMenu;

    void Awake()
    {
        // SceneLoad depends on a PauseMenu in the children, found here.
        m_PauseMenu = GetComponentInChildren<PauseMenu>();
    }

    // Load Scene 
    public void SceneLoad(string sceneName)
    {
        // Turns the pause menu off before the scene changes.
        m_PauseMenu.MenuOff();
        SceneManager.LoadScene(sceneName); //Loads scene via string, string must match the scene(filename)
    }
    public void LoadURL(string url)
    {
        Application.OpenURL(url);
    }
}
