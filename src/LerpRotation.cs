/*
 * Swings the object's local Z rotation back and forth between minAngle and maxAngle.
 */
using UnityEngine;

public class LerpRotation : MonoBehaviour
{
    public float minAngle;
    public float maxAngle;

    private float lerpFactor;
    private int direction = 1;


    void Start()
    {

    }

    void Update()
    {
        // LerpAngle takes the shorter way round, so 350 to 10 passes through 0.
        float angle = Mathf.LerpAngle(minAngle, maxAngle, lerpFactor);
        transform.localEulerAngles = new Vector3(0, 0, angle);

        // At 1.5 per second, a one-way sweep takes about 0.67 seconds.
        lerpFactor += 1.5f * direction * Time.deltaTime;

        if (lerpFactor > 1f)
        {
            direction = -direction;
            lerpFactor = 1f;
        }
        else if (lerpFactor < 0f)
        {
            direction = -direction;
            lerpFactor = 0f;
        }

    }
}
