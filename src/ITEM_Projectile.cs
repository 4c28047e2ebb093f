using UnityEngine;

public class ITEM_Projectile : MonoBehaviour {

	/// <summary>
	/// ITEM CLASS
	/// 
	/// A projectile that sticks to whatever it hits and then destroys itself.
	/// </summary>

	public float damage = 3f;



	/// <summary>
	/// Removing the Rigidbody stops physics on the projectile. Parenting it to what was hit makes
	/// it move with that object until it self-destructs.
	/// </summary>
	void OnTriggerEnter(Collider Other)
	{		
		Destroy(GetComponent<Rigidbody>());
		transform.parent = Other.gameObject.transform;
		gameObject.AddComponent<SCRIPT_SelfDestruct>();

		
	}// OnTriggerEnter


}
