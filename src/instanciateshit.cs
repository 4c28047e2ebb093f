using UnityEngine;

public class instanciateshit : MonoBehaviour {
	
	public GameObject something;
	void Start()
	{
		Reset();
	}
	
	
	/// <summary>
	/// Reset is also the name Unity calls in the editor when the component is reset, so an instance
	/// may be created then too.
	/// </summary>
	void Reset()
	{
		Instantiate(something, Vector3.zero, Quaternion.identity);
	}
	
	void Update()
	{
		
	}
}
