/*
 * Sets up a fast, one-hit hound zombie taken from a pool: a spawn side far off screen, a depth
 * tied to its height, heading, speed, combat values and attack timings. DestroyZombie resets it
 * and returns it to gameManager.
 */
using UnityEngine;

public class FastZombieController : ZombieController {


	// Use this for initialization
	protected override void SetUpZombie () 
	{	
        zombieType = 6;
		currentLife = life = 1;

        float side;
        if (gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
        {
            startSide = ZOMBIE_START_POS.START_LEFT;
            // Spawns 1800 to 2000 units left, further out than the fat zombie's 750.
            side = Random.Range(-2000f, -1800f);
            
            curHeading = Vector3.right;
        }
        else
        {
            // Random.Range with ints returns 0 or 1, so either side is equally likely.
            float sideChooser = Random.Range(0, 2);
            if(sideChooser == 0)
            {
                startSide = ZOMBIE_START_POS.START_LEFT;
                side = Random.Range(-2000f, -1800f);
            }
            else
            {
                startSide = ZOMBIE_START_POS.START_RIGHT;
                side = Random.Range(2000f, 1800f);
            }
           
           
            
        }

        // Depth equals the absolute height: y -100 gives z 100, y 150 gives z 150.
        float newY = Random.Range(-130f, 230f);
        float newZ = newY;
        if(newZ < 0)
        {
            newZ *= -1;
        }
        myTransform.position = new Vector3(side, newY, newZ);

        if(gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_CENTRE)
        {
            // On the centre map, the heading points from the spawn point toward (25, 75, 75),
            // scaled to unit length.
            curHeading = (new Vector3(25,75,75) - myTransform.position).normalized;
        }


        currentMoveSpeed = moveSpeed = Random.Range(570f, 620f);

        myState = ZOMBIE_STATE.ZOMBIE_RUN;

        variationTimer = Random.Range(0f, 2f);

        isKilled = false;
        isHound = true;
        damageDone = 10;
        pointsValue = 2;
        bloodValue = 0;

        attackTime = 1.153846f;
        initialAttackTime = 0.7692f;
	}

	protected override void DestroyZombie()
	{
		// Parks it to the left and restores speed and life so the pooled instance is ready for
		// SetUpZombie.
		transform.position = new Vector3 (-750, 0, 0);
		
		currentMoveSpeed = moveSpeed;
		currentLife = life;

		isActive = false;
		isKilled = false;
		isInvincible = false;
		isAttacking = false;
		
		myState = ZOMBIE_STATE.ZOMBIE_RUN;
		
		gameManager.DeactivateFastZombie(this);

        cannonHit.Hide(true);
        cannonHit.StopAnim();
	}

}
