/*
 * Sets up a slow, two-hit zombie: spawn side at x -750 or 750, depth tied to height, heading, a
 * speed of 90 to 250, a small vertical drift, combat values and attack timings. DestroyZombie
 * parks it and returns it to gameManager's pool.
 */
using UnityEngine;

public class FatZombieController : ZombieController {

	// Use this for initialization
	protected override void SetUpZombie () 
	{

        zombieType = 5;

		currentLife = life = 2;

        float side;
        if (gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
        {
            startSide = ZOMBIE_START_POS.START_LEFT;
            side = -750;

            curHeading = Vector3.right;
        }
        else
        {
            // Integer Random.Range gives 0 or 1, picking left or right evenly.
            float sideChooser = Random.Range(0, 2);
            if (sideChooser == 0)
            {
                startSide = ZOMBIE_START_POS.START_LEFT;
                side = -750;
            }
            else
            {
                startSide = ZOMBIE_START_POS.START_RIGHT;
                side = 750;
            }



        }


        // Same depth rule as the fast zombie: z is the absolute value of y.
        float newY = Random.Range(-130f, 230f);
        float newZ = newY;
        if (newZ < 0)
        {
            newZ *= -1;
        }
        myTransform.position = new Vector3(side, newY, newZ);


        if (gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_CENTRE)
        {
            curHeading = (new Vector3(25, 75, 75) - myTransform.position).normalized;
        }



        currentMoveSpeed = moveSpeed = Random.Range(90f, 250f);

		// Overwrites the heading's y and z with one value between -0.15 and 0.15, so the zombie
		// drifts up or down as it walks.
		float yVar = Random.Range(-0.15f, 0.15f);

        curHeading.y = yVar;
        curHeading.z = yVar;

		myState = ZOMBIE_STATE.ZOMBIE_RUN;

		variationTimer = Random.Range(0f, 2f);

		isKilled = false;

        damageDone = 15;
        pointsValue = 2;
        bloodValue = 0;

        attackTime = 1.307f;
        initialAttackTime = 0.9231f;
	}

	protected override void DestroyZombie()
	{
		// Resets position, speed, life and flags before handing the zombie back to the pool.
		transform.position = new Vector3 (-750, 0, 0);
		
		currentMoveSpeed = moveSpeed;
		currentLife = life;
		
		isActive = false;
		isKilled = false;
		isInvincible = false;
		isAttacking = false;
		
		myState = ZOMBIE_STATE.ZOMBIE_RUN;
		
		gameManager.DeactivateFatZombie(this);

        cannonHit.Hide(true);
        cannonHit.StopAnim();
	}
}
