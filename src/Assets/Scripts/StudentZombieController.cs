/*
 * A generic zombie set up as type 4 with a blood value of 5. When it is destroyed, it moves to x
 * -750, gets back its speed, life, flags and run state, and is handed to
 * GameManager.DeactivateStudentZombie, and its cannon-hit sprite is hidden and stopped.
 */
using UnityEngine;

public class StudentZombieController : GenericZombieController
{
	#region UnityFunctions
	protected override void SetUpZombie()
	{
		base.SetUpZombie();
		
		zombieType = 4;
		
		//Students are worth blood
		bloodValue = 5;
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

		gameManager.DeactivateStudentZombie(this);

		//	Reset Cannon Hit Sprite and Anim
		cannonHit.Hide(true);
		cannonHit.StopAnim();
	}
	#endregion
}
