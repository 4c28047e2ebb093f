/*
 * Rocks the object about its z axis every frame, swinging between -10 and 10 degrees as counter_
 * grows.
 */
using UnityEngine;

public class Bus : MonoBehaviour
{
    private float counter_;

    void Start()
    {
        counter_ = 0;
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.rotation = Quaternion.Euler(gameObject.transform.eulerAngles.x, gameObject.transform.eulerAngles.y, -10 * Mathf.Cos(counter_));
        // The step is per frame and not scaled by deltaTime, so the rocking rate follows the frame
        // rate.
        counter_ += 0.05f;
    }
}
