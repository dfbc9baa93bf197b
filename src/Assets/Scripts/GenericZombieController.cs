/*
 * Sets up a basic one-hit zombie for reuse. SetUpZombie places it just beyond a side edge at a
 * random height, picks its heading and speed, and fills in the base class's combat values.
 * DestroyZombie parks it off screen, restores its defaults and hands it back to the game manager.
 */
using UnityEngine;

public class GenericZombieController : ZombieController {

	#region InheritedVariables
	
	#endregion
	
	#region MemberVariables
	#endregion
	
	#region UnityFunctions


	protected override void SetUpZombie() 
	{

		zombieType = 1;

		currentLife = life = 1;


		float tempX;

		if(gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
		{
			startSide = ZOMBIE_START_POS.START_LEFT;
			
			tempX = Random.Range(-600, -700);
			
			curHeading = Vector3.right;
		}
		else
		{
			float randStartSide = Random.Range(0,2);
			
			if (randStartSide == 0f)
			{
				startSide = ZOMBIE_START_POS.START_LEFT;
				
				tempX = Random.Range(-600, -700);
				
			}
			else
			{
				startSide = ZOMBIE_START_POS.START_RIGHT;
				
				tempX = Random.Range(600, 700);
				
			}
		}

		float randY = Random.Range(-130f, 230f);

		// Depth mirrors the absolute height, so a y of -50 or of 50 both give a z of 50.
		float randZ = randY;

		if(randZ < 0)
			randZ *= -1;

		myTransform.position = new Vector3(tempX, randY, randZ);

		if(gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_CENTRE)
		{
			curHeading = (new Vector3(25f, 75f, 75f) - myTransform.position).normalized;
		}


		currentMoveSpeed = moveSpeed = Random.Range(170f, 350f);

		float randOff = Random.Range(-0.15f, 0.15f);

		// Only the x of the heading carries over from the branches above. y and z both get the
		// same small drift, so at 200 units/s an offset of 0.1 adds 20 units/s to each.
		curHeading.y = randOff;
		curHeading.z = randOff;

		myState = ZOMBIE_STATE.ZOMBIE_RUN;

		variationTimer = Random.Range(0f, 2f);

		isKilled = false;
		isHound = false;

		damageDone = 10;
		pointsValue = 1;
		bloodValue = 0;

		attackTime = 1f;
		initialAttackTime = 0.7f;
	}


	protected override void DestroyZombie() 
	{
		transform.position = new Vector3(-750f, 0f, 0f);

		currentMoveSpeed = moveSpeed;

		currentLife = life;


		isActive = false;
		isKilled = false;
		isInvincible = false;
		isAttacking = false;

		myState = ZOMBIE_STATE.ZOMBIE_RUN;

		gameManager.DeactivateGenericZombie(this);

		//	Reset Cannon Hit Sprite and Anim
		cannonHit.Hide(true);
		cannonHit.StopAnim();
	}
	
	#endregion
	
	#region MemberFunctions
	#endregion
}
