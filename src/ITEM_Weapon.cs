using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps one projectile parked as a frozen child. A click releases it, and a new one is made after
/// reloadSpeed seconds.
/// </summary>
public class ITEM_Weapon : MonoBehaviour {
    public GameObject projectile; //Make the projectile any prefab we want
    GameObject mouseMarker;
    public Transform destination;
    GameObject LiveAmmo;

	
	public float projectileSpeed = 5;
	public float reloadSpeed = 2;
	
	bool canShoot = true;
		
		
	/// <summary>
	/// ITEM CLASS
	/// </summary>
	/// [Setup] Allows the weapon to be fired.
	/// 
	/// 
	/// Moves the weapon to look at the mouse on every frame.
	/// It throws a projectile towards where it looks when the mouse is pressed,
	/// and cannot fire again until it reloads. 
	///
	/// -Make sure the prefab being shot out is of a rigidbody so it can move.


	void Setup()
	{
		canShoot = true;
	}

    private void Awake()
    {
        // mouseMarker is placed at the mouse's world point every frame.
        mouseMarker = new GameObject();
        createProjectile();
    }

    void Update()
	{
		moveWeapon();
		checkInput();
    }

	void moveWeapon()
	{
        //converting position of the mouse in the world
        var mousepos = Input.mousePosition;
        // The depth passed to ScreenToWorldPoint is the camera's distance to the destination's z
        // plane, so the aim point lies on that plane.
        mousepos = Camera.main.ScreenToWorldPoint(new Vector3(mousepos.x, mousepos.y, destination.position.z - Camera.main.transform.position.z));
        Debug.Log(mousepos);

		//LookAt looks at target, rotates towards that target
		transform.LookAt(mousepos);
        mouseMarker.transform.position = mousepos;
	}// END MOVE ITEM
	
	void checkInput()
	{
        //Input from mouse
        if (Input.GetMouseButton(0) && canShoot == true)
        {
            //Throw barrell in direction pointed
            LiveAmmo.transform.parent = null;
            Rigidbody  ourRigidbody = LiveAmmo.GetComponent<Rigidbody>();
            ourRigidbody.constraints = RigidbodyConstraints.None;
            ourRigidbody.AddForce(transform.forward * projectileSpeed, ForceMode.Impulse);
            LiveAmmo.GetComponent<SphereCollider>().enabled = true;            
            LiveAmmo.AddComponent<SCRIPT_SelfDestruct>();            
            canShoot = false;
            StartCoroutine(Reload());
        }// end if firing
	}// END CHECK INPUT
	
	

	void createProjectile()
	{
		//Create a runtime clone and place it for reloading purposes                  
        LiveAmmo = Instantiate(projectile, Vector3.zero, Quaternion.identity);

        //Freeze all movement until it is thrown
        LiveAmmo.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;        
		
		// Initialize clone to be a child of this gameobject, so we can adjust the position and make it follow the parent.
		LiveAmmo.transform.parent = gameObject.transform;
		
		//move it in relation to the parent.
		LiveAmmo.transform.localPosition = Vector3.zero;

        // Reset angle
        LiveAmmo.transform.localEulerAngles = Vector3.zero;

        // Turn off the collider until it is thrown
        LiveAmmo.GetComponent<SphereCollider>().enabled = false;
	}// END CREATE AMMO



	
	IEnumerator Reload()
	{
		yield return new WaitForSeconds(reloadSpeed);
		createProjectile();
		canShoot = true;
		
	}// end reload enumerator

}
