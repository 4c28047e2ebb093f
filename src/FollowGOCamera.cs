using UnityEngine;

public class FollowGOCamera : MonoBehaviour
{
    public GameObject bus_;

    // Update is called once per frame
    void Update()
    {
        // The camera follows the bus in x and y but keeps its own depth.
        transform.position = new Vector3(bus_.transform.position.x, bus_.transform.position.y, gameObject.transform.position.z);
    }
}
