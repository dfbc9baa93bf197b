/*
 * Configures and recycles the bimbo zombie type. SetUpZombie randomises its start side, height,
 * speed and heading, and DestroyZombie parks it and hands it back to the game manager.
 */
using UnityEngine;

public class BimboZombieController : GenericZombieController
{

	protected override void SetUpZombie()
	{
		zombieType = 2;
		currentLife = life = 1;

		float xPos;

		if(gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
		{
			startSide = ZombieController.ZOMBIE_START_POS.START_LEFT;
			
			xPos = -600;
			
			curHeading = Vector3.right;
		}
		else
		{
			// The int overload returns 0 or 1, so each start side is equally likely.
			float rand = Random.Range(0,2);

			if (rand == 0)
			{
				startSide = ZombieController.ZOMBIE_START_POS.START_LEFT;

				xPos = -600;
			}
			else
			{
				startSide = ZombieController.ZOMBIE_START_POS.START_RIGHT;

				xPos = 600;
			}
		}

		float yPos = Random.Range(-130.0f, 230.0f);
		// Depth follows height but is made non-negative: y from -130 to 230 gives z from 0 to 230,
		// so y=-50 gives z=50.
		float zPos = yPos;

		if (zPos < 0)
		{
			zPos *= -1;
		}

		myTransform.position = new Vector3(xPos, yPos, zPos);

		if(gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_CENTRE)
		{
			curHeading = (new Vector3(25.0f, 75.0f, 75.0f) - myTransform.position).normalized;
		}
		
		currentMoveSpeed = moveSpeed = Random.Range(170.0f, 340.0f);
		
		float randHeadingZ = Random.Range(-0.15f, 0.15f);
		
		// The same jitter overwrites both y and z, so a straight-line heading becomes (1, r, r)
		// and is not renormalised.
		curHeading.y = randHeadingZ;
		curHeading.z = randHeadingZ;
		
		myState = ZOMBIE_STATE.ZOMBIE_RUN;
		
		variationTimer = Random.Range(0.0f, 2.0f);
		
		isKilled = false;
		isHound = false;
		damageDone = 10;
		
		pointsValue = 1;
		bloodValue = 8;
		
		attackTime = 0.9230769f;
		initialAttackTime = 0.69225f;
	}

	protected override void DestroyZombie()
	{
		transform.position = new Vector3(-750, 0, 0);
		
		currentMoveSpeed = moveSpeed;
		currentLife = life;
		
		isActive = false;
		isKilled = false;
		isInvincible = false;
		isAttacking = false;
		
		myState = ZOMBIE_STATE.ZOMBIE_RUN;
		
		gameManager.DeactivateBimboZombie(this);
		
		cannonHit.Hide(true);
		cannonHit.StopAnim();
	}
}
