using UnityEngine;

public class MoveBus : MonoBehaviour
{
    public Transform Apoint, bpoint;

    float speed = 0;
    int direction = 1;

    void Start()
    {
        
    }

    void Update()
    {
        transform.position = Vector3.Lerp(Apoint.position, bpoint.position, speed);

        // At 0.8 per second, one trip between the points takes 1.25 seconds.
        speed += direction * 0.8f * Time.deltaTime;

        if (speed >= 1)
        {
            direction = -direction;
            speed = 1f;
        }

        if (speed <= 0)
        {
            direction = -direction;
            speed = 0f;
        }
    }
}
