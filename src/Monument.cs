using UnityEngine;

public class Monument : MonoBehaviour {

	/// <summary>
	/// Seconds FallApart waits after gravity is switched on before the object is destroyed.
	/// </summary>
	private const float MAX_TIME_TO_DESTROY=5f;

	//this variable is to create a pause before destroying it after getting hit
	private float damageCounter_;

	/// <summary>
	/// Once this reaches zero or below, FallApart runs every frame until the object is destroyed.
	/// </summary>
	public int life_;

	//this variable is to create a pause before destroying the last monument after having no life
	private float destroyCounter_;

	//red mesh effect object
	private GameObject redDamage_;

	void Start () {

		//add this component to make right physics calculations
		gameObject.AddComponent<MeshCollider>();
		// Convex is set before isTrigger because a trigger MeshCollider must be convex.
		gameObject.GetComponent<MeshCollider>().convex=true;
		gameObject.GetComponent<MeshCollider>().isTrigger=true;
		
		//add this component to make right physics calculations
		gameObject.AddComponent<Rigidbody>();
		gameObject.GetComponent<Rigidbody>().useGravity=false;
		// Kinematic keeps the monument still until FallApart turns gravity on and clears this
		// flag.
		gameObject.GetComponent<Rigidbody>().isKinematic=true;
		gameObject.GetComponent<Rigidbody>().drag=2;

		//create red color effect that is going to be the sobmesh and triggered afer getting hit
		GameObject SubMesh_=new GameObject();
		SubMesh_.transform.parent=gameObject.transform;
		SubMesh_.AddComponent<MeshFilter>();
		SubMesh_.GetComponent<MeshFilter>().mesh=gameObject.GetComponent<MeshFilter>().mesh;
		SubMesh_.AddComponent<MeshRenderer>();
		SubMesh_.GetComponent<MeshRenderer>().material=AssetsManagerScript.transparentMaterialSh_;
		SubMesh_.GetComponent<MeshRenderer>().enabled=false;
		SubMesh_.AddComponent<MeshCollider>();
		SubMesh_.GetComponent<MeshCollider>().convex=true;
		SubMesh_.GetComponent<MeshCollider>().sharedMesh=gameObject.GetComponent<MeshFilter>().mesh;

		SubMesh_.transform.localPosition=Vector3.zero;
		// Scaled slightly above 1 so the red overlay sits just outside the original surface
		// instead of fighting it for depth.
		SubMesh_.transform.localScale=new Vector3(1.005f,1.005f,1.005f);
		SubMesh_.transform.localRotation=Quaternion.identity;
		redDamage_=SubMesh_;
	}
	
	// Update is called once per frame
	void Update () {
		//for testing the collider and rigidbodies
		if(Input.GetKeyDown(KeyCode.K)){
			gameObject.GetComponent<Rigidbody>().useGravity=!gameObject.GetComponent<Rigidbody>().useGravity;
		}
		//for testing the damage
		if(Input.GetKeyDown(KeyCode.J)){
			ReceiveDamage();
		}

		DamageEffect();

		// Runs every frame while life is at or below zero, so the destroy timer keeps counting.
		if(life_<=0){
			//called to make the object fall and then destroys it after 5 seconds
			FallApart();
		}

	}

	void ReceiveDamage(){
		redDamage_.GetComponent<MeshRenderer>().enabled=true;
		// No lower bound, so extra hits while falling push life below zero.
		life_--;
	}

	//gameObject related method that makes the gameObject fall apart
	void FallApart(){
		Debug.Log("hola");
		gameObject.GetComponent<Rigidbody>().useGravity=true;
		gameObject.GetComponent<Rigidbody>().isKinematic=false;
		// The check comes before the increment, so destruction happens one frame after the counter
		// reaches 5 seconds.
		if(destroyCounter_>=MAX_TIME_TO_DESTROY){
			Destroy(gameObject);
		}
		destroyCounter_+=Time.deltaTime;
	}

	void DamageEffect(){
		if(redDamage_.GetComponent<MeshRenderer>().enabled==true){
			damageCounter_+=Time.deltaTime;
			// The red flash lasts about a quarter second; a new hit during a flash does not
			// restart the counter.
			if(damageCounter_>=.25f){
				redDamage_.GetComponent<MeshRenderer>().enabled=false;
				damageCounter_=0;
			}
		}
	}

	void OnCollisionEnter(Collision col){
		if("LavaBall"==col.gameObject.tag){
			ReceiveDamage();
		}
	}

}
