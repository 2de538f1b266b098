/*
 * Moves its RectTransform down 650 units per fixed timestep each frame, pausing on a death or
 * while TutorialController.StopTut is set.
 */
using UnityEngine;

public class moveDown1 : MonoBehaviour
{
    private RectTransform rct;
    void Awake()
    {   
    }
    void OnEnable(){
        rct = GetComponent<RectTransform>();

    }
    void OnDisable(){
    
    }
    void Update()
    {
        if (!CollisionChecker.killed && !TutorialController.StopTut)
        {
            rct.Translate(Vector3.down * Time.fixedDeltaTime * 650);
        }
        
    }
    
}
