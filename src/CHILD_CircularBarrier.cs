using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays the pooled blocks around a circle. Columns are spaced by angle, and each height row spins
/// on its own pivot.
/// </summary>
public class CHILD_CircularBarrier : MASTER_Barrier {
	
	/// <summary>
	/// The barrier rotation pivots. A pool of pivot structures.
	/// </summary>
	private List<GameObject> barrierRotationPivots;
	
	// Use this for initialization
	//Here we prepare all the rotational structures to do their work, such as a pool so we don't create them all in the Update loop. 
	//They are created as children of the barrier, with local transforms (0,0,0), which means they are created in the center of the circular barrier, accounting by the rotation made.
	//They are deactivated, so we don't see them in the scene. They are activated when each one gets asigned a child block.
	public override void poolPivots (){
		//Create list, so sadly we use new.
		barrierRotationPivots = new List<GameObject>();
		
		//Height this time is the width, since in a circular barrier, blocks get added in the next step of the spin wheel instead of in another row.
		//So for a height y, there should be x rotation pivots.
		//We create the size of the pool equal the size of this height increment.
		for (int i = 0; i < (minHeightInBlocks + maxHeightIncrementInBlocks); i++){
			//create the pivot in memory, there's no need to instantiate, since we are not giving it a mesh or any component that
			//needs to be a component attached to a game object.
			GameObject pivot = new GameObject();
			
			//Name it 
			pivot.name = "Pivot " + i;
			
			//Attach the pivot as child to this master Game Object, make it children of this architecture.
			pivot.transform.parent = gameObject.transform;
			
			//We need a relative center, so just ask for that.(Same as would be for the left limit or rigth limit) (Which have anchored this game object).
			pivot.transform.localPosition = Vector3.zero;
			
			//Maybe is just for debug, but the pivots need to be not visibles in the scene first, because at first there are no blocks for them.
			pivot.SetActive(false);
			
			//give it it's respective component.
			//This is the logic that will make it spin in the way we want.
			pivot.AddComponent<MASTER_Barrier_Rotation>();
			
			//add it to the pool
			barrierRotationPivots.Add(pivot);
		}
		
		
	}
	
	/// <summary>
	/// Here the width count means the number of blocks around the circle. With 3 blocks,
	/// rotationStep = 120 degrees.
	/// </summary>
	public override void setupBarrier (){
		//Now is where the real, specific logic to setupBarrier starts.
		
		//Set height. It's difference between left and right limits.
		//There shouldn't be any change in height if we not make a diferent scene.
		float levelHeight = rightLimit.position.y - leftLimit.position.y;
		
		//Now calculate block width, but consider this barrier is circular, so this will change from before
		//Difference here is that for a circular barrier, a rotation jump of block formation is 360 degrees over the level area, so we only break the barrier into X block jumps
		//So we break 360 degrees into the amount of blocks, the rotationStep is the degrees every block advances with relation to the last block in that Y position.
		float rotationStep = 360 / (float)currentWidthInBlocks;
		
		//assumed future children rotation radius, the right limit works cause it is the higher limit in a barrier.
		float barrierRadiousLimit = rightLimit.position.x;
		
		//Now the circunference, with it we can figure out the real finish width of every block, accounting for separations, that are absolute values.
		//The reasoning behind for the following calculations is that any X circular sector area it will cover, 
		//it still has to keep the spacing between blocks equal as in a linear barrier.
		
		//Circunference is 2* pi * radius.
		float circunference = (2 * Mathf.PI) * barrierRadiousLimit;
		//This helps us calculate the circunference with blocks and it's separation, we substract every separation for the total amount of blocks, then we divide it in equal parts between the blocks. 
		float blockWidth = (circunference - horizontalBlockSeparation * (currentWidthInBlocks - 1)) / currentWidthInBlocks;
		
		
		//Height calculation is the same as in a linear one, account for separation and divide remainder in equal height parts
		float blockHeight = (levelHeight - verticalBlockSeparation * (currentHeightInBlocks - 1)) / currentHeightInBlocks;
		
		//Create a new rotation angle variable, this will be incremented in each row, so every row (step of height) starts where last one stopped at adiing rotationStep each time.
		float newRotationAngle = 0; 
		
		//Build it in rows from top down, X is width, Y is height.
		//For each block of the width
		for (int j = 0; j < currentWidthInBlocks ; j++){
			//Position Y point is the same as in a linear one, we start from the higher limit and move down, sustracting the height of a centered block plus the vertical separation
			float height = rightLimit.position.y - (blockHeight * 0.5f);
			
			//Position x is the radius of the barrier.
			float width = barrierRadiousLimit;
			
			//For every block of the height
			for (int i = 0; i < currentHeightInBlocks ; i++)
			{
				//We get the pool index from the last cube.
				int index = j + currentWidthInBlocks * i;
				
				//Grab a reference to the cube, find it in the pool
				GameObject block = theBarrierPool[index];
				
				// Each block is first placed on the +x radius, then swung around the parent's Y
				// axis to its column angle.
				block.transform.position = new Vector3(transform.position.x + width, height, transform.position.z);
				//The local scales are hardcode, since our primitive cube has 2 units of edge lenght, althought this is harcoded, it can be changed easily.
				//To fork a barrier, change this to your prefers sizes
				block.transform.localScale = new Vector3(0.5f, blockHeight,blockWidth);
				
				block.transform.RotateAround(block.transform.parent.position,Vector3.up, newRotationAngle);
				
				//Lower it down adding height of a block plus separation
				height -= (blockHeight + verticalBlockSeparation);
				
				//Activate the cube so it can be seen in the scene, since it's a pool.
				block.SetActive(true);
				
			}
			
			//Now that we are done with this row (this step of the rotation brush) we step up the rotation to jump to the next one.
			//Giving a chance to any posible fork to add or remove a step in the amount of steps (rows) added in this circle.
			newRotationAngle += rotationStep;
		}
		
		//Create rotation structure so it can maintain a more stable rotation on each height row.
		createRotationStructures();
	}
	
	/// <summary>
	/// A child should activate rotational structures and add it's blocks respective to thier own width/height
	/// We want to add rows of blocks per structure, because a circular barrier must rach a solid steps other wise, able to host a cylinder size piece.
	/// </summary>
	private void createRotationStructures (){
		
		//For this child, we create one structure to spin for row of blocks in the height, starting at top height.
		//So we iterate until the last height.
		for (int j = 0; j < currentHeightInBlocks; j++)
		{			
			//Is making as many structures as it's needed in barrierRotationPivots pool, according to this sub class physical logic
			//We get the pivot of this row
			GameObject currentStructure = barrierRotationPivots[j];
			
			
			//We add th amount of blocks needed, the width, for that row of blocks, basically like copying the originally painted row.
			for (int i = 0; i < currentWidthInBlocks ; i++)
			{
				//Get the index of the block in method isolation,
				//Since we know the logic, it's just a matter of reverse the number
				int index = i + j * currentWidthInBlocks;
				
				//Obtain the block from the pool
				GameObject theBlock = theBarrierPool[index];
				
				//Give it the new parent (pivot)
				theBlock.transform.parent = currentStructure.transform;
								
			}
			
			//We finished, so we activate the structure, this is how we see the barrier in the scene.
			//With this, the setup of the barrier is complete.
			currentStructure.SetActive(true);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		// Unity calls this Update in place of the base class one, so the hole switching is
		// repeated here.
		barrierAI(); //We can put custom AI in child.
	}
}
