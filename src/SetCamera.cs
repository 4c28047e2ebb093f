using UnityEngine;

public class SetCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log(VALORES.cameraZ);
		// Only z is taken from the shared value; x and y are fixed.
		transform.position=new Vector3 (-3, 0, VALORES.cameraZ);
	}
}
