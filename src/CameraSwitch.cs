/*
 * Cycles through a set of objects one at a time, activating only the next and showing its name in
 * the label.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects;
    public Text text;
    int m_CurrentActiveObject;

    void OnEnable()
    {
        text.text = objects[m_CurrentActiveObject].name;
    }

    public void NextCamera()
    {
        // The index wraps to the first object after the last: with three objects, index 2 goes to
        // 0.
        int nextactiveobject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == nextactiveobject);
        }

        m_CurrentActiveObject = nextactiveobject;
        text.text = objects[m_CurrentActiveObject].name;
    }
}
