using UnityEngine;

public class LerpCamera : MonoBehaviour {

    float lerpFactor;

    public float start = 1.95f;
    public float stop = -16.9f;
    public float speed = 0.3f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // This lowers the Y position from start toward stop at speed units per second, and start
        // itself is consumed. With the defaults, (1.95 + 16.9) / 0.3 ≈ 63 seconds before it stops.
        if (start > stop){
            transform.position = new Vector3(transform.position.x,start, transform.position.z);
            start -= speed * Time.deltaTime;
        }
    }
}
