/*
 * Moves the object back and forth along the straight line between Apoint and bpoint, reversing at
 * each end.
 */
using UnityEngine;

public class MoveBus : MonoBehaviour
{
    public Transform Apoint, bpoint;

    float lerpFactor = 0;
    int direction = 1;

    void Start()
    {
        
    }

    void Update()
    {
        transform.position = Vector3.Lerp(Apoint.position, bpoint.position, lerpFactor);

        // At 0.8 per second, each one-way trip takes 1.25 seconds.
        lerpFactor += direction * 0.8f * Time.deltaTime;

        if (lerpFactor >= 1)
        {
            direction = -direction;
            lerpFactor = 1f;
        }

        if (lerpFactor <= 0)
        {
            direction = -direction;
            lerpFactor = 0f;
        }
    }
}
