using UnityEngine;

public class ColorLerp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // The color fades from black to white over a second, then back over the next.
        gameObject.GetComponent<Renderer>().material.color = Color.Lerp(Color.black, Color.white, Mathf.PingPong(Time.time, 1));
    }
}
