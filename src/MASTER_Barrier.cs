using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Our base classes to create barriers
public class MASTER_Barrier : MonoBehaviour {
	
	/// <summary>
	/// The barrier pool. A performance friendly, arrangement of cubes so we can alter them a little bit instead of constructing and destroying them in every update loop.
	/// </summary>
	protected List<GameObject> theBarrierPool;
	
	/// <summary>
	/// The hidden blocks, this list contains the hidden blocks for each iteration in the barrier.
	/// </summary>
	private List<GameObject> hiddenBlocks;
	
	/// <summary>
	/// The block prefab. This is the building block for our barrier constructs. 
	/// </summary>
	public GameObject blockPrefab;
	
	/// <summary>
	/// The left limit. This may be a gameobject, but we want just it's postion since it will define where the barrier starts at the left and calculates the total width.
	/// All barrier constructs end in the right limit position declared in this member.
	/// </summary>
	public Transform leftLimit;
	
	/// <summary>
	/// The right limit. This may be a gameobject, but we want just it's postion since it will define where the barrier starts at the right and calculates the total width.
	/// All barrier constructs have max heigh calculated in this member.
	/// </summary>
	public Transform rightLimit;
	
	/// <summary>
	/// The switch blocks. This boolean controlls if we are ready to switch.
	/// Besides the obvious part (switching blocks of hidden(deactivated) and showed(activated))
	/// It also helps cooldown betwen each switch so the player has time to reach a valid position.
	/// </summary>
	private bool switchBlocks;
	
	/// <summary>
	/// The current width in blocks. How much squares will span the linear lenght of the barrier.
	/// </summary>
	protected int currentWidthInBlocks;
	
	/// <summary>
	/// The current height in blocks. How much squares will span the height of the barrier.
	/// </summary>
	protected int currentHeightInBlocks;
	
	/// <summary>
	/// The minimum (base) width in blocks that the barrier constructs will have.
	/// </summary>
	[Range(1, 10)] public int minWidthInBlocks = 3;
	
	/// <summary>
	/// The minimum (base) height in block that the barrier constructs will have.
	/// </summary>
	[Range(1, 10)] public int minHeightInBlocks = 3;
	[Range(0, 5)] public int maxWidthIncrementInBlocks = 3;
	[Range(0, 5)] public int maxHeightIncrementInBlocks = 3;
	public float horizontalBlockSeparation = 0.25f;
	public float verticalBlockSeparation = 0.25f;
	public float timer = 4f;
	
	/// <summary>
	/// The order is fixed: the cube pool first, then the optional pivots, then the layout. The
	/// layout indexes into the pool, and circular layouts need the pivots.
	/// </summary>
	void Start () {
		//Setup 1: Create pool of cubes
		poolCubes();
		
		//Setup 1.5: Create rotation pivots, they are optional, and must be set in child, but in any of them, this is the order of execute, this step (if present) is after poolCubes and before setupBarrier
		//If the barrier needs a rotation structure, we must initialize that rotation structures here.
		poolPivots();
		
		//Setup 2: communicate to child and give it a first setup, this setup deppends on the child class and the barrier behaviour (we require the logic from the child in this step).
		setupBarrier();
	}// END start
	
	private void poolCubes() {
		//Error control
		if(!blockPrefab || !leftLimit ||!rightLimit)
		{
			gameObject.SetActive(false);
			return;
		}
		
		//Initial set up of this variables involve, height and one setup of width, the rest of the width are set transistional in the methods.
		currentWidthInBlocks = minWidthInBlocks;
		currentHeightInBlocks = minHeightInBlocks;
		
		//The pool is like a set of cubes needed by combination of methods of minimum width to max width. we create a pool that supports all cases, but we are activating just the needed combination
		theBarrierPool = new List<GameObject>();
		
		//This list is the same size as the barrier pool, but it is use for hidden cubes using weird math travelsal.
		hiddenBlocks = new List<GameObject>();
		
		//The size of the pool has to be the same as the max amount of blocks created by calculating width and height max.
		float maxPoolSize = (minWidthInBlocks + maxWidthIncrementInBlocks) * (minHeightInBlocks + maxHeightIncrementInBlocks);
		
		//We create the amount of blocks of the pool reserve, for 1 step.
		for (int i = 0; i < maxPoolSize; i++) {
			//This cube is a reference only.
			//Instantiating it means that we creating it with the secified basic type in the scene.
			GameObject cube = Instantiate(blockPrefab, Vector3.zero, Quaternion.identity);
			
			//Make it child of the barrier itself, so we dont't have to check if the object is destroyed.
			cube.transform.parent = gameObject.transform;
			
			//We set all to inactive, the needed ones are activated in the setup.
			cube.SetActive(false);
			
			//Add the cube to the pool.
			theBarrierPool.Add(cube);
		}//END for each cube
		
		//We are done with the cube construction, true for switching the barriers.
		switchBlocks = true;
		
	}//END the pool
	
	
	
	
	public virtual void poolPivots() {
	}//OPTIONAL METHOD TO SET A POOL OF ROTATION PIVOTS
	

	
	
	public virtual void setupBarrier(){
		//Obtain the distance between the 2 bindings points to check on the area where the block should go
		Vector3 limitsDistance = rightLimit.position - leftLimit.position;
		
		//Calculate the initial width: the substraction of the total width minus the sum of any posible separation
		//The initial width for cubes is declared in a global variable, so we can use it later in another method to update blocks.
		float blockWidth = (limitsDistance.x - horizontalBlockSeparation * (currentWidthInBlocks - 1)) / currentWidthInBlocks;
		
		//Initial height for cubes is declared here since this is the same everytime.
		float blockHeight = (limitsDistance.y - verticalBlockSeparation * (currentHeightInBlocks - 1)) / currentHeightInBlocks;
		
		//The height point starts down by half of the block and his height plus vertical separation.
		float heightPoint = rightLimit.position.y - (blockHeight * 0.5f);
		
		//For the height amount setup this constructor.
		for (int i = 0; i < currentHeightInBlocks ; i++)
		{
			//The point where we start to calculte our block width in the following for.
			float widthPoint = leftLimit.position.x + (blockWidth * .5f);
			
			//Make the barrier width of blocks, first step.
			for (int j = 0; j < currentWidthInBlocks ; j++){
				//The pool is manipulate in a line method, since is just a list populate from start: to end:
				//I this case we want the a grid like manipulation, so we want to travel in height by using the formula, with the actual point of height and the specificid amount of blocks every row our loop is repeated(constructing a row of that height)
				//this formula returns the actual array position of the pool for every iteration.
				int index = j  + currentWidthInBlocks * i;
				
				//Grab a reference to the cube, find it in the pool
				GameObject theBlock = theBarrierPool[index];
				
				//Every time the cube gets positioned we also activated it, so it can be seen as a barrier 
				theBlock.transform.position = new Vector3(widthPoint, heightPoint, transform.position.z);
				// Blocks are 0.5 deep in z.
				theBlock.transform.localScale = new Vector3(blockWidth, blockHeight, 0.5f);
				theBlock.SetActive(true);
				
				//every time we iterate the height for while, the widt should move the width of the block, and also the separation to the next block
				widthPoint += blockWidth + horizontalBlockSeparation;
				
			}
			//every time we iterate the height while, it means that the iteration we iterated in the step above width for is now traslated to a higher plane
			//so we move to that plane by substracting heigth iterations with block height units and vertical separation units.
			heightPoint -= blockHeight + verticalBlockSeparation;
			
		}
	}
	

	
	
	// Update is called once per frame
	void Update () {
		barrierAI();
	}
	
	/// <summary>
	/// Every cycle this reactivates last cycle's hidden blocks, then hides
	/// currentBarrierSizeOnParts / 2 random picks. With 3x3 that is 4 picks. Picks can repeat, so
	/// fewer distinct blocks may be hidden.
	/// </summary>
	public void barrierAI(){
		
		if(switchBlocks == true){
			
			//We want to recreate the whole barrier while making holes in it
			//We do this by at first taking a percentage of the blocks that comprise the barrier and deactivate them in random ways
			//hence the reason that we need the element "hiddenBlocks" it works as a some kind of tag list that the blocks will follow in next iteration.
			foreach(var theblock in hiddenBlocks)
			{
				//Just to be sure that no garbage is going in the new block method, we return the previous block construct in hiddenBlocks to a correct position.
				theblock.SetActive(true);	
			}
			//Now that we are free of obligations from last method, we iterate again the barrier to hide another block
			hiddenBlocks.Clear();
			
			//We would like to make an effect like a gap of full elemnation of blocks in any odd way, for that we hide in the currentWidth* currentHeigth the half of it.
			//We extract the index form the travelsals in the active blocks and we make invisible half of it.
			int currentBarrierSizeOnParts = currentHeightInBlocks * currentWidthInBlocks;
			for (int k = 0; k < currentBarrierSizeOnParts/2; k++)
			{
				//Grab a hidden block
				int indexRandom = Random.Range(0, currentBarrierSizeOnParts);
				GameObject hidden = theBarrierPool[indexRandom];
				
				//Hide them
				hidden.SetActive(false);
				
				//And tag them so we can trace them in next iteration.
				hiddenBlocks.Add(hidden);
			}
			
			//Now that we know what blocks are going to be hidden, we remove them and add them to hiddenBlocks
			switchBlocks = false;
			
			//We won't to place a cd for the barrer before hanging a new state.
			StartCoroutine(waitForSwitch());
			
		}//end if time capable to switch
		
		
	}
	
	private IEnumerator waitForSwitch()
	{    	
		//wait for time set
		yield return new WaitForSeconds(timer);
		
		//then repeat the switch logic, since we are here
        switchBlocks = true;
    }
	
}
