using UnityEngine;

public class ColorLerp : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Because t is Time.deltaTime, the color stays close to black: it moves only a frame's
        // fraction toward white.
        gameObject.GetComponent<Renderer>().material.color = Color.Lerp(Color.black, Color.white, Time.deltaTime);
    }
}
