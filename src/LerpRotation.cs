using UnityEngine;

public class LerpRotation : MonoBehaviour
{
    public float minAngle;
    public float maxAngle;

    private float lerpington;
    private int direction = 1;


    void Start()
    {

    }

    void Update()
    {
        float angle = Mathf.LerpAngle(minAngle, maxAngle, lerpington);
        transform.localEulerAngles = new Vector3(0, 0, angle);

        // At 1.5 per second, one sweep between the angles takes about 0.67 seconds.
        lerpington += 1.5f * direction * Time.deltaTime;

        // Clamping keeps the factor within 0 to 1 at each turn.
        if (lerpington > 1f)
        {
            direction = -direction;
            lerpington = 1f;
        }
        else if (lerpington < 0f)
        {
            direction = -direction;
            lerpington = 0f;
        }

    }
}
