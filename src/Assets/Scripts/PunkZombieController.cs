/*
 * A zombie variant that sets type 3 and a random speed from 220 to 400 at setup. When destroyed,
 * it is moved to x -750, given back its full speed, life and run state, and returned through
 * DeactivatePunkZombie.
 */
using UnityEngine;

public class PunkZombieController : GenericZombieController
{
	#region UnityFunctions
	protected override void SetUpZombie()
	{
		base.SetUpZombie();
		
		zombieType = 3;
		
		//Punks run a little faster
		currentMoveSpeed = moveSpeed = Random.Range(220f, 400f);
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

		gameManager.DeactivatePunkZombie(this);

		//	Reset Cannon Hit Sprite and Anim
		cannonHit.Hide(true);
		cannonHit.StopAnim();
	}
	#endregion
}
