using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Turns the pause off, so time runs again.
    /// </summary>
    public void MenuOff()
    {
        Time.timeScale = 1;
    }
}
