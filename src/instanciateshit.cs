using UnityEngine;

public class instanciateshit : MonoBehaviour {
	
	public GameObject something;
	void Start()
	{
		Spawn();
	}
	
	
	/// <summary>
	/// Makes one copy of something at the origin.
	/// </summary>
	void Spawn()
	{
		Instantiate(something, Vector3.zero, Quaternion.identity);
	}
	
	void Update()
	{
		
	}
}
