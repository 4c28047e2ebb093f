using UnityEngine;
using System.Collections;

/// <summary>
/// Cycles STOP → WAIT (2 s) → START (speed up) → PEAK (5 to 10 s) → SLOW → STOP. The direction
/// flips at each stop.
/// </summary>
public class MASTER_Barrier_Rotation : MonoBehaviour {
	/// <summary>
	/// The interpolation angle. Helper variable to spin decceleration sin
	/// </summary>
	private float interpolationAngle;
	
	/// <summary>
	/// The current rotation speed. Since the rotation speed is reandom we set it here
	/// </summary>
	private float currentRotationSpeed;
	
	/// <summary>
	/// The min rotation speed.
	/// </summary>
	private float minRotationSpeed =1.5f;
	
	/// <summary>
	/// The max rotation speed.
	/// </summary>
	private float maxRotationSpeed =3.5f;

	
	/// <summary>
	/// The direction. Since we want a spintic rotation plus a random direction in the rotation, every rotation direction it's based on not the euler angles convention(3d - left to right spin)(which requires another type of logic),
	/// but the direction simply being -1 and 1 and curstoming a rotation wheel effect instead of the 3D euler convention.
	/// </summary>
	private int direction;

	private float spinWait = 2f;
	
	/// <summary>
	/// The min peak time.
	/// </summary>
	private float minPeakTime = 5f;
	
	/// <summary>
	/// The max peak time.
	/// </summary>
	private float maxPeakTime = 10f;



	
	/// <summary>
	/// The current state. this is a state machine to handle rotation.
	/// </summary>
	private RotationState currentState;
	
	/// <summary>
	/// States of a little logic state machine that controlss the rotation of any structure barrier. This provides control ona little chunk per level of individual movements, so we avoid desychornization
	/// We don't need that much synchornization to begin with, and neither want to give a huge smoothness on rotation, we want jump state movements, that are safe and fun.
	/// </summary>
	private enum RotationState{
		SPIN_START, //Tell me to start spinning the machine, will move us to spin peak once done.
		SPIN_PEAK, //Tell me stay sinning for a random amount of time, will move us to spin slow once done.
		SPIN_SLOW, //Tell me to slow the rotation structure speed until velocity zero like a coin spining a lot and then we move to spin_stop.
		SPIN_STOP, //Put me on a stop, so we tell the next machine in queue to start, we move next to SPIN_WAIT
		SPIN_WAIT //Get me out of here, tell me nothing until most syncrhonization is achieved in the queue. Move to spin start once done.
	};
	
	
	// Use this for initialization
	void Start () {
		//Set first state
		currentState = RotationState.SPIN_STOP;
		
		//on of the moments direction is popullated randomly
		//it could be replace with booleans.
		int direction_choice = Random.Range(0,2);
		
		if(direction_choice == 0)
		{
			direction = 1;
		}else if(direction_choice == 1)
		{
			direction = -1;
		}else
		{
			direction = 1;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		switch (currentState)
		{
		// STOP lasts one frame. WAIT has no case, so nothing runs until waitForSpin sets START.
		case RotationState.SPIN_STOP:
			//we iterate spin wait, we want a one step waiting spin (timer)
			StartCoroutine(waitForSpin());
			
			//ready to move to next state.
			currentState = RotationState.SPIN_WAIT;
			
			break;
			
		case RotationState.SPIN_START:
			//Repeated state until end of acceleration of thhe rotation wheel
			startSpinning();
			
			break;
			
		case RotationState.SPIN_PEAK:
			//Since this state only lasts during the time of rotationSpeed, we update every frame in this state.
			//We substract ot the angle exsisting the rotation speed by a sin and a rotational interpolation of (how much angle we have left to accelerate and direction)
			transform.Rotate(Vector3.up, currentRotationSpeed * direction);
			
			break;
			
		case RotationState.SPIN_SLOW:
			//We repeat this state untill end of deceleration process until clockwise -> counter clockwise wheel spin
			slowSpinning();
			break;
			
		}//END SWITCH
	}
	
	/// <summary>
	/// For the wait for spin state, we want a barrier rotation construct to wait the specified time in this method an insert a little spontaneity in the movements instead of a perpetual linear machine rotation.
	/// </summary>
	IEnumerator waitForSpin()
	{
		//ESPERA UN IMPULSO
		yield return new WaitForSeconds(spinWait);
		
		//Sets the interpolation value it accumulates to 0 (clockwise/anti clockwise similar to gooba jump or the koopa shell in mario kart)
		interpolationAngle = 0;
		
		//Sets the rotationSpeed to a random number between a high and low threshold
		currentRotationSpeed = Random.Range(minRotationSpeed, maxRotationSpeed);
		
		
		//At this point activate the next level
		currentState = RotationState.SPIN_START;
	}
	
	
	
	/// <summary>
	/// During the spin start fase of a barrier, we accelerate the rotatio nof the peice using a deacceleration in the amount of angles travesed until peaking the rotation speed of the wheel.
	/// </summary>
	void startSpinning()
	{
		//Re-uses and initilizes the KINDA PHYSICS formula from slow spinning, except this time we deccelerate the dynamic component of rotation
		//which is compare agains the maximum rotation speed to see if it been reached
		float iAngle = currentRotationSpeed * Mathf.Sin(interpolationAngle);		
		// The step grows as the sine of the accumulated angle. Peak is entered once a step reaches
		// 99% of currentRotationSpeed.
		transform.Rotate(Vector3.up, iAngle * direction);
		
		//Adds the rotation speed to keep accelerating the decrement speed being deducting
		interpolationAngle += currentRotationSpeed * Time.deltaTime;
		
		//If the thing hasn't already reach the rotation speed, it means normally the loop hasn't finish, so we keep decelerating.
		if(iAngle >= currentRotationSpeed * 0.99f){
			//At this point we already reached rotation speed between a minimal change (0.99f), so we move to the next state.
			currentState = RotationState.SPIN_PEAK;
			
			//Since it's a spin peak, it means it has more control over the rotation structure, and in result we want to put a timer in the movement.
			StartCoroutine(stayOnPeak());
		}
		
	}
	
	
	/// <summary>
	/// Spin Peak sets the structure in a static peak velocity that duration is determinated in this coroutine, since it's out of the scope it will not 
	/// trigger the continue in the update loop.
	/// It acts as a spinstop, but for the duration of x spin wheel instead of a static one that just moves at the same spot.
	/// Durating we use the max peak time.
	/// </summary>
	IEnumerator stayOnPeak()
	{
		//Choose a random time in the time threshold
		float peakTime = Random.Range(minPeakTime, maxPeakTime);
		
		//Wait for it
		yield return new WaitForSeconds(peakTime);
		
		//Move to next level, level down
		currentState = RotationState.SPIN_SLOW;
	}

	/// <summary>
	/// During the slow spinning of the structure, we want a deacceleration in the amount of angles travesed until the barrier structure has stopped. 
	/// </summary>
	void slowSpinning()
	{
		
		float iAngle = currentRotationSpeed * Mathf.Sin(interpolationAngle);
		
		transform.Rotate(Vector3.up, iAngle * direction);
		
		// The accumulated angle now shrinks, so the sine and the step fall. At 0.01 degrees or
		// below the wheel stops and reverses direction.
		interpolationAngle -= currentRotationSpeed * Time.deltaTime;
		
		if(iAngle <= 0.01f)
		{
			//When we slowed enough the barrier construct to make it stop with the neccesary precision, we send to lvl down
			//also we set the direction of the wheel/construct to the opposite
			direction = -direction;
			
			currentState = RotationState.SPIN_STOP;
		}
	}
	
	
	
}
