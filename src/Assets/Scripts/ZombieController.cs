using UnityEngine;

//=======================================
// Zombie Controller

// Moves Zombie to:

// 1. Move in the direction of the trolley
// 2. Jiggle in it's head direction a bit
//	  (if it's moving towards the top of the screen, it can't randomly
//		change it's direction to move towards the bottom of the screen)
// 4. Kill Zombie
// 5. Zombie destroys the tower
//	  (needs to stop when it reaches the tower - also used
//		so the Zombie can destroy the tower)

// 9. Collidering with the tower - This is where the 
//	  actual zombie collides with the tower, stopping movement
//=======================================
public class ZombieController : MonoBehaviour
{
	// Enumerated value for the state the zombie is in
	protected enum ZOMBIE_STATE {ZOMBIE_RUN, ZOMBIE_DEATH, ZOMBIE_ATTACK};
	// Enumerated value for the side the zombie is emerging from
	protected enum ZOMBIE_START_POS {START_LEFT, START_RIGHT};
	
	// Current state
	protected ZOMBIE_STATE myState;
	// Sprite to animate
	protected PackedSprite mySprite;
	
	// Start Position
	protected ZOMBIE_START_POS startSide;

	// Movement values
	protected Vector3 curHeading;		// Direction of zombie
	/// <summary>
	/// Base speed; currentMoveSpeed is zeroed while frozen, attacking or dying and restored from
	/// this.
	/// </summary>
	protected float moveSpeed;			// The movement speed of the zombie
	protected float currentMoveSpeed;	// The current move speed while the game is running
	
	// Zombie's heading value and Timer to change it
	protected float variationTimer;
	
	// Bool to see when zombie dies
	protected bool isKilled;
	
	// Bool to see when zombie is attacking the tower
	protected bool isAttacking;
	
	// Death sound
	protected AudioSource deathSound;
	
	// Invincible values
	protected float invincibleTimer;
	protected float currentInvincibleTime;
	protected bool isInvincible;
	
	// Variables of the zombie
	protected int life;					// The life of the zombie
	protected float currentLife;		// The zombie's current life
	protected int pointsValue;			// The amount of points given to the player when the zombie is killed	
	protected int bloodValue;			// The amount of blood the zombie is worth
	protected int zombieType;			// The type of zombie
	protected int damageDone;			// The damage it does to the defence
	
	private int maxHeight;
	private int minHeight;
	
	// To see if the zombie is a hound
	protected bool isHound;
	
	// See if the zombie is still active
	protected bool isActive;
	
	/// <summary>
	/// Delay before the first hit on the defence; attackTime spaces the later hits.
	/// </summary>
	protected float initialAttackTime;
	protected float attackTime;
	protected float attackTimer;
	
	protected bool firstAttack;
	
	public PackedSprite cannonHit;
	
	// Use this for initialization
	void Start()
	{	
		// Defaults are set before SetUpZombie so derived classes can override any of them.
		myTransform = gameObject.transform;
		mySprite = GetComponent<PackedSprite>();
		myState = ZOMBIE_STATE.ZOMBIE_RUN;
		mySprite.SetAnimCompleteDelegate(AnimComplete);
	    gameManagerObject = GameObject.Find("GameManager");
		gameManager = gameManagerObject.GetComponent<GameManager>();
		deathSound = GetComponent<AudioSource>();
		
		// Invincible values
		isInvincible = false;
		invincibleTimer = 0.2f;
		currentInvincibleTime = invincibleTimer;
		
		isActive = false;
		
		// Calls function, overriden by derived classes (ugly unity, but c# polymorphism thing..)
		SetUpZombie();	
		
		//sets active.
		this.gameObject.active = true;
		
		firstAttack = true;
		attackTimer = 0;
		
		cannonHit.Hide(true);
	}
	
	// Update is called once per frame
	public void PrivateUpdate () 
	{		
		// Fetched lazily so PrivateUpdate still works if it runs before Start.
		if(gameManager == null)
		{
			gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		}
		
		if(mySprite == null)
		{
			mySprite = GetComponent<PackedSprite>();
		}
		if(myTransform == null)
		{
			myTransform = transform;	
		}
		// When the zombie is running, do the following things
		if (gameManager.GetIsPaused() == false)
		{
			// Resumes an animation paused by the pause branch below.
			if(!mySprite.IsAnimating())
			{
				mySprite.UnpauseAnim();
			}
			
			// Flip the sprite to face the direction it is running in
			if (curHeading.x < 0.0f)
			{
				// A 180° turn around Y mirrors the sprite to face left.
				mySprite.transform.eulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
			}
			else
			{
				mySprite.transform.eulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
			}
		
			// Run cycle animation
			switch(myState)
			{
			case(ZOMBIE_STATE.ZOMBIE_RUN):
				mySprite.DoAnim(0);
				break;
			case(ZOMBIE_STATE.ZOMBIE_DEATH):
				mySprite.DoAnim(1);
				break;
			case (ZOMBIE_STATE.ZOMBIE_ATTACK):
	
				// The first hit waits initialAttackTime; firstAttack is cleared when the attack
				// animation completes, after which hits come every attackTime.
				attackTimer += Time.deltaTime;
				
				if (firstAttack)
				{
					if (attackTimer >= initialAttackTime)
					{
						gameManager.TakeLife(GetDamageDone());
						gameManager.ShakeDefenceObject();
						attackTimer = 0f;
					}
				}
				else if (attackTimer >= attackTime)
				{
					gameManager.TakeLife(GetDamageDone());
					gameManager.ShakeDefenceObject();
					attackTimer = 0f;
				}
				
				mySprite.DoAnim(2);
				break;
			default:
				mySprite.DoAnim(0);
				break;
			} 
		
			//Is zombie killed? - Can't move, wait for animation. Then destroyed.
			if(isKilled)
			{
				// Applied after the switch, so the death animation starts on the next frame.
				myState = ZOMBIE_STATE.ZOMBIE_DEATH;
				currentMoveSpeed = 0;
			}
			
			// If the zombie is invincible (being shot)
			if(isInvincible)
			{
				// Counts down only while unpaused.
				currentInvincibleTime -= Time.deltaTime;
				// To get rid of one hit per time moving over trail
				if(currentInvincibleTime <= 0)
				{
					currentInvincibleTime = invincibleTimer;
					isInvincible = false;
				}
			}
			
			// Zombie timer to change movement, loop
			// Zombie changes it's heading only slightly
			variationTimer -= Time.deltaTime;
			
			// If the timer is up, give it a slight headding deviation and reset the timer
			if (variationTimer <= 0.0f)
			{
				// A new deviation is picked every 0 to 2 s.
				variationTimer = Random.Range(0.0f, 2.0f);
			
				// Zombie is moving upwards
				if (curHeading.y < 0.0f)
				{
					// The vertical sign flips each interval: a negative y becomes 0..0.3 and a
					// positive one 0..-0.3; z always mirrors y.
					curHeading.y = Random.Range(0.0f, 0.3f);
					curHeading.z = curHeading.y;
				}
				// Zombie is moving downwards
				else if (curHeading.y > 0.0f)
				{
					curHeading.y = Random.Range(0.0f, -0.3f);
					curHeading.z = curHeading.y;
				}
				// Zombie is moving neither up nor down
				else
				{
					curHeading.y = Random.Range(-0.15f, 0.15f);
					curHeading.z = curHeading.y;
				}
			}
			
			// Runs after the deviation so the height band wins: outside it the heading is forced
			// back at 0.45.
			if (myTransform.position.y < minHeight)
			{
				curHeading.y = 0.45f;
				curHeading.z = curHeading.y;
			}
			if (myTransform.position.y > maxHeight)
			{
				curHeading.y = -0.45f;
				curHeading.z = curHeading.y;
			}
			
			// Move trivers do the following
			float currentSpeed = currentMoveSpeed * Time.deltaTime;
			// Translate zombie movement.
			myTransform.Translate(curHeading * currentSpeed, Space.World);
		}
		else
		{
			// When the player has paused the game, do the following

			// Pause the animation of the Zombie
			mySprite.PauseAnim();
		}
		
		// Despawn bounds are checked even while paused; hounds get a wider ±2000 band than the
		// ±800 for others.
		if(isHound == false)
		{
			if((myTransform.position.x > 800.0f)||(myTransform.position.x < -800.0f))
			{
				DestroyZombie();
			}
		}
		else
		{
			if((myTransform.position.x > 2000.0f)||(myTransform.position.x < -2000.0f))
			{
				DestroyZombie();
			}
		}
	}

	// Variables for direction and speed
	protected Transform myTransform;

	// The game manager object which stores the manager script
	protected GameObject gameManagerObject;
	protected GameManager gameManager;
	
	// Overridable function to define zombie characteristics
	// Polymorphism thing to do for unity C#, especially with the start function in base class...
	protected virtual void SetUpZombie()
	{
	}
	
	// Animation for the zombie completed
	void AnimComplete(SpriteBase sprt)
	{
		// Death anim ending - destroy zombie
		if ( mySprite.GetCurAnim().index == 1 )
		{
			DestroyZombie();
		}
		// Attack anim ending
		if(mySprite.GetCurAnim().index == 2)
		{
			firstAttack = false;
		}
	}
	
	// Kill off the zombie, toggle death animation in update
	public void KillZombie(int a_weapon, bool isGameOver)
	{
		// Damage is ignored for invincibleTimer after a hit (0.2 s unless overridden), but the
		// death check and knockback below still run.
		if(!isInvincible)
		{
			isInvincible = true;
			
			// Subtract zombie life according to weapon type
			switch(a_weapon)
			{
				// Damage per weapon id; an unknown id deals nothing yet still starts
				// invincibility.
				case(1):	// Rifle
					currentLife -= 1;
					break;
				case(2):	// Shotgun
					currentLife -= 2;
					break;
				case(3):	// Smg
					currentLife -= 3;
					break;
				case (4):	// Mg
					currentLife	-= 5;
					break;
				case (5):	// Rocket
					currentLife	-= 20;
					break;
				case (6):	// Cuddly Toy Explosion
					currentLife	-= 5;
					break;
				case (7):	// Control
					currentLife	-= 5;
					break;
				case (8):	// Cannon
					currentLife	-= 5;
					// The cannon swaps the body sprite for the cannonHit animation; DestroyZombie
					// hides it again.
					GetComponent<PackedSprite>().Hide(true);
					cannonHit.Hide(false);
					cannonHit.DoAnim(0);
					break;
				case (9):	// Pickup Rocket
					currentLife	-= 20;
					break;
				case (10):	// Shotgun Shot
					currentLife	-= 10;
					break;
				case (11):	// Trolley
					currentLife	-= 20;
					break;
				case (12):	// Angry Bees
					currentLife -= 5;
					break;
			}
		}	
		// Zombie dead
		if(currentLife <= 0)
		{
			if(!isKilled)																	// This is to prevent multiple zombie kill calls
			{
				// Set current state to death
				myState = ZOMBIE_STATE.ZOMBIE_DEATH;
				isKilled = true;
				
				// Zombie has been killed
				currentMoveSpeed = 0;
				
				// If the game is not over
				if(!isGameOver)
				{
					// Add to the zombie kills
					gameManager.AddToZombieKills(zombieType, a_weapon);
				}
					
				// If the weapon is not a rocket
				// And if the zombie is not a hound, give normal points
				// If the zombie is a hound and only one shot gets it, then kill a hound
				if(a_weapon != 5 && a_weapon != 9)
				{
					if((isHound)&&(a_weapon == 1))
					{
						gameManager.KillHound();
					}
					else
					{
						// Add points to the game manager and to the zombie
						gameManager.AddPoints(pointsValue);
						
						// Not game type 2, not the trolley and not the angry bees (because those kill
						// multiple zombies at a time, so no need for this little nicety)
						if((gameManager.GetGameType() != Manager.CORE_GNOMEFIELD)&&(a_weapon != 11)&&(a_weapon != 12))
						{
							// Change the blood level in the game manager
							gameManager.ChangeBloodLevel(bloodValue);
						}
					}
				}
				
				// Play death sound
				if((deathSound != null)&&(a_weapon != 8 ))
				{
					deathSound.pitch = Random.Range(0.8f, 1.0f);
					deathSound.Play();
				}
			}
		}
		else
		{
			// A surviving zombie is pushed 10 units back toward the side it came from.
			if(startSide == ZOMBIE_START_POS.START_LEFT)
			{
				myTransform.position = new Vector3(myTransform.position.x - 10f, myTransform.position.y, myTransform.position.z);
			}
			else
			{
				myTransform.position = new Vector3(myTransform.position.x + 10f, myTransform.position.y, myTransform.position.z);
			}
		}
	}
	
	// Getter to see if zombie is killed
	public bool IsKilled()
	{
		return isKilled;
	}
	
	// Trigger for zombie destroying the tower
	void OnTriggerEnter(Collider a_other)
	{
		// The isAttacking guard keeps a repeated trigger from restarting the attack.
		if((a_other.tag == "Defence")&&(!isAttacking))
		{
			// Set state to attack, start attack anim
			// When attack done, defender health -1
			currentMoveSpeed = 0;
			
			// Set attack values 
			myState = ZOMBIE_STATE.ZOMBIE_ATTACK; 
			isAttacking = true;
		}
	}
	
	// Getter method to return life type
	public int GetLife()
	{
		return life;
	}
	
	// Getter to return the damage the zombie will do
	protected int GetDamageDone()
	{
		return damageDone;
	}
	
	public void SetSpawnSide(int a_spawn)
	{
		float x_start;
		// Left
		if(a_spawn == 0)
		{
			startSide = ZOMBIE_START_POS.START_LEFT;
			// Start x lies 1800 to 2000 units out on the chosen side; y and z are kept.
			x_start = Random.Range(-2000.0f, -1800.0f);
		}
		else
		{
			startSide = ZOMBIE_START_POS.START_RIGHT;
			x_start = Random.Range(2000.0f, 1800.0f);
		}
		
		// Set the position of the zombie
		if(myTransform == null)
		{
			myTransform = transform;
		}
			
		myTransform.position = new Vector3(x_start, myTransform.position.y, myTransform.position.z);
		// Set the zombie's moving direction
		curHeading = ((new Vector3(25, 75 , 75)) - myTransform.position).normalized;
	}
	
	
	// See if the zombie is active in the game currently
	public bool GetIsActive()
	{
		return isActive;	
	}

	public void SetStartPosition(Vector3 a_startPos)
	{
		transform.position = a_startPos;
		// Exactly 0 counts as the left side.
		if (a_startPos.x > 0)
		{
			startSide = ZOMBIE_START_POS.START_RIGHT;
			curHeading = ((new Vector3(25, 75 , 75)) - transform.position).normalized;
		}
		else
		{
			startSide = ZOMBIE_START_POS.START_LEFT;
			curHeading = ((new Vector3(25, 75 , 75)) - transform.position).normalized;	
		}
		
		isActive = true;
		
		gameObject.active = true;
		attackTimer = 0;
		GetComponent<PackedSprite>().Hide(false);
	}
	
	// To destroy the zombie
	protected virtual void DestroyZombie()
	{
	}

	// Freeze the zombies in the inFront state
	public void FreezeZombie()
	{
		currentMoveSpeed = 0;
	}
	// Release the zombies to continue their walk
	public void ReleaseZombie()
	{
		// Killed zombies are re-zeroed each frame in PrivateUpdate, so a release does not move
		// them.
		currentMoveSpeed = moveSpeed;
	}

	/// <summary>
	/// Vertical band for PrivateUpdate; outside it the heading is forced back in.
	/// </summary>
	public void SetMaxAndMinHeight(int a_maxHeight, int a_minHeight)
	{
		maxHeight = a_maxHeight;
		minHeight = a_minHeight;
	}
}
