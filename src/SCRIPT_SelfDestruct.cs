/*
 * Destroys its game object destroyTimer seconds after Awake, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class SCRIPT_SelfDestruct : MonoBehaviour {

	public float destroyTimer = 5.0f;

	void Awake () 
	{
		StartCoroutine( DestroySelf() );
	}

	IEnumerator DestroySelf()
	{
		// Evaluated during Awake, so later destroyTimer changes are ignored.
		yield return new WaitForSeconds( destroyTimer );
		Destroy(gameObject);
	}

}
