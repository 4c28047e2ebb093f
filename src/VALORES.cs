/*
 * Static values shared across scripts; SetCamera reads cameraZ as the camera's depth.
 */
using UnityEngine;

public class VALORES : MonoBehaviour {

	public static float Limit=1.25f;
	public static int StartP=-9;
	public static int boton;
	public static int cameraZ=-9;
}
