/*
 * Calls CustomFixedUpdateFunc on a fixed timer instead of every frame; the interval is
 * 1/FixedFrameRate seconds.
 */
using UnityEngine;
using System.Collections;
 
public  class CustomFixedUpdate : MonoBehaviour
{
 
    public float FixedFrameRate = 1.0f;
 
    IEnumerator Start()
    {
        while (Application.isPlaying)
        {
            CustomFixedUpdateFunc();
            // FixedFrameRate 1 waits 1 s, and 4 waits 0.25 s.
            yield return new WaitForSeconds(1.0f / FixedFrameRate);
        }
    }
 
    // Update is called once per frame
    void Update()
    {}
 
    void CustomFixedUpdateFunc()
    {
        print("fixed" + Time.time);
    }
}
