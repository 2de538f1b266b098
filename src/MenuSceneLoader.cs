/*
 * Creates one copy of the menuUI prefab when this component wakes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuSceneLoader : MonoBehaviour {

    public GameObject menuUI;
    GameObject m_Go;

    private void Awake()
    {
        if (m_Go == null)
        {
            m_Go = GameObject.Instantiate(menuUI);
        }
    }
    
}
