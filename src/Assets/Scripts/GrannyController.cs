/*
 * Drives the granny enemy. She spawns beyond one side edge, walks in at 100 units/s, stops 330
 * units from the centre, roars once and then throws her own cat every few seconds until twenty
 * points of weapon damage kill her. PrivateUpdate advances movement, animation and timers only
 * while she is active and the game is not paused. KillZombie applies hits, and when the death
 * animation completes, DestroyGranny hands her back to the game manager.
 */
using UnityEngine;
																																							//Granny Zombie Controller
public class GrannyController : MonoBehaviour 
{
	#region Enums
	
	protected enum ZOMBIE_STATE { ZOMBIE_RUN = 0, ZOMBIE_DEATH = 1, ZOMBIE_ATTACK = 2};
	protected enum ZOMBIE_START_POS { START_LEFT, START_RIGHT};
	
	#endregion
	
	#region MemberVariables
	
	protected Transform myTransform;
	protected SuperSprite mySprite;
	
	protected GameObject gameManagerObject;
	protected GameManager gameManager;
	
	private int zombieType;
	
	public GameObject catPrefab;
	private CatController catController;
	
	protected GrannyController.ZOMBIE_STATE myState;
	protected GrannyController.ZOMBIE_START_POS startSide;
	protected float moveSpeed;
	protected float currentMoveSpeed;
	
	protected Vector3 curHeading;
	
	protected float variationTimer;
	
	protected bool isKilled;
	protected bool isAttacking;
	
	public AudioSource deathSound;
	public AudioSource roarSound;
	public AudioSource hitSound;
	
	protected float invincibleTimer;
	protected float currentInvincibleTime;
	protected bool isInvincible;
	
	protected int life;
	protected int currentLife;
	
	/// <summary>
	/// Cat throw interval and its countdown; the first throw waits firstThrowTime instead.
	/// </summary>
	private float catTimer;
	private float currentCatTimer;
	private float firstThrowTime;
	private bool firstThrow;

	private bool isActive;
	private bool hasRoared;
	private bool isInPosition;

	public PackedSprite cannonHit;
	
	#endregion
	
	#region MemberFunctions
	
	#endregion 
	
	
	#region UnityFunctions
	
	void Start() 
	{
		zombieType = 7;
		
		myTransform = transform;
		mySprite = GetComponent<SuperSprite>();
		
		myState = ZOMBIE_STATE.ZOMBIE_RUN;
		
		mySprite.SetAnimCompleteDelegate(AnimComplete);
		
		gameManagerObject = GameObject.Find("GameManager");
		gameManager = gameManagerObject.GetComponent<GameManager>();
		
		isInvincible = false;
		invincibleTimer = 0.2f;
		currentInvincibleTime = invincibleTimer;

		hasRoared = false;
		isAttacking = false;
		
		// The first cat flies 2.25 s after attacking starts, and later ones about every 2.75 s.
		catTimer = currentCatTimer = 2.74999f;
		firstThrowTime = 4f - 1.75f;
		
		firstThrow = true;

		isActive = false;
		isInPosition = false;

		SetUpZombie();

		// The cat is created far off screen once, and the same controller is reused for every
		// throw.
		GameObject catObject = (GameObject) Instantiate(catPrefab, new Vector3(-3000, -3000, -3000), Quaternion.identity);
		catController = catObject.GetComponent<CatController>();

		cannonHit.Hide(true);
	}


	public void PrivateUpdate() 
	{
		if(isActive)
		{
			if(!gameManager.GetIsPaused())
			{	
				// Restarts animation that has stopped, such as one paused by the else branch below
				// while the game was paused.
				if(!mySprite.IsAnimating())
				{
					mySprite.UnpauseAnim();
				}
				
				if(curHeading.x < 0)
				{
					mySprite.transform.eulerAngles = new Vector3(0f, 180f, 0f);
				}
				else
				{
					mySprite.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				}
				
				
				switch(myState)
				{
					case ZOMBIE_STATE.ZOMBIE_RUN:
						mySprite.DoAnim(0);
						break;
					case ZOMBIE_STATE.ZOMBIE_DEATH:
						mySprite.DoAnim(1);
						break;
					case ZOMBIE_STATE.ZOMBIE_ATTACK:
						// Entering the attack state loads the shorter first delay once; only
						// DestroyGranny sets firstThrow back.
						if(firstThrow)
						{
							firstThrow = false;
							currentCatTimer = firstThrowTime;
						}
						
						if(currentCatTimer <= 0)
						{
							currentCatTimer = catTimer;
							
							// The cat appears 55 units from the granny toward the centre and 15
							// units up.
							if(startSide == ZOMBIE_START_POS.START_LEFT)
							{
								catController.SetStartPos(new Vector3(myTransform.position.x + 55, myTransform.position.y + 15, myTransform.position.z));
							}
							else
							{
								catController.SetStartPos(new Vector3(myTransform.position.x - 55, myTransform.position.y + 15, myTransform.position.z));
							}
						}
						else
						{
							currentCatTimer -= Time.deltaTime;
						}
						
						mySprite.DoAnim(2);
						
						break;
					default:
						mySprite.DoAnim(0);
						break;
				}
				
				// Hits are ignored for 0.2 s after one lands, and this timer runs only while she
				// is active and the game is unpaused.
				if(isInvincible)
				{
					currentInvincibleTime -= Time.deltaTime;
					
					if(currentInvincibleTime <= 0)
					{
						isInvincible = false;
						currentInvincibleTime = invincibleTimer;	
					}
				}
				
				// Losing the BoxCollider freezes the granny in her death animation, just as being
				// killed does.
				if(GetComponent<BoxCollider>() == null)
				{
					myState = ZOMBIE_STATE.ZOMBIE_DEATH;
					
					moveSpeed = 0f;
				}
				
				if(isKilled)
				{
					myState = ZOMBIE_STATE.ZOMBIE_DEATH;
					
					moveSpeed = 0f;
				}
				
				// Below y -210 the heading gets an upward and depth component of 0.45, so she
				// climbs back up.
				if(myTransform.position.y < -210f)
				{
					curHeading.y = 0.45f;
					curHeading.z = curHeading.y;
				}

				// She stops at x < 330 when coming from the right and at x > -330 from the left;
				// once killed she keeps the death state instead.
				if(startSide == GrannyController.ZOMBIE_START_POS.START_RIGHT)
				{
					if(myTransform.position.x < 330f && !isKilled)
					{
						myState = ZOMBIE_STATE.ZOMBIE_ATTACK;
					
						moveSpeed = 0f;

						isInPosition = true;

						if(hasRoared == false)
						{
							roarSound.Play();
							hasRoared = true;
						}
					}
				}
				else
				{
					if(myTransform.position.x > -330f && !isKilled)
					{
						myState = ZOMBIE_STATE.ZOMBIE_ATTACK;
					
						moveSpeed = 0f;

						isInPosition = true;
					
						if(hasRoared == false)
						{
							roarSound.Play();
							hasRoared = true;
						}
					}
				}


				// World space is used because the sprite's 180-degree turn would otherwise reverse
				// local x.
				float moveDist = moveSpeed * Time.deltaTime;
					
				myTransform.Translate(curHeading * moveDist, Space.World);	
			}			
			else
			{
				mySprite.PauseAnim();
			}
		}
	}

	protected virtual void SetUpZombie() 
	{

		// KillZombie subtracts from life, not from currentLife.
		currentLife = life = 20;


		float tempX;

		if(gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
		{
			startSide = ZOMBIE_START_POS.START_LEFT;
			
			tempX = -1000;
			
			curHeading = Vector3.right;
		}
		else
		{
			float randStartSide = Random.Range(0,2);
			
			if (randStartSide == 0f)
			{
				startSide = ZOMBIE_START_POS.START_LEFT;
				
				tempX = -1000;
				
			}
			else
			{
				startSide = ZOMBIE_START_POS.START_RIGHT;
				
				tempX = 1000;
				
			}
		}
		
		myTransform.position = new Vector3(tempX, myTransform.position.y, myTransform.position.z);


		if(gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_CENTRE)
		{
			// On centre maps she aims at x ±150 at her own height, so from x -1000 the heading is
			// (1, 0, 0).
			if(startSide == ZOMBIE_START_POS.START_LEFT)
			{
				curHeading = (new Vector3(-150, myTransform.position.y, myTransform.position.z) - myTransform.position).normalized;
			}
			else
			{
				curHeading = (new Vector3( 150, myTransform.position.y, myTransform.position.z) - myTransform.position).normalized;
			}
		}

		currentMoveSpeed = moveSpeed = 100f;
		
		myState = ZOMBIE_STATE.ZOMBIE_RUN;
		
		isKilled = false;

		isInPosition = false;
	}

	private void AnimComplete(SuperSprite sprt)
	{
		// When the death animation (index 1) finishes she is recycled; the attack animation (index
		// 2) is replayed so it loops.
		if(mySprite.GetCurAnim().index == 1)
		{
			DestroyGranny();
		}

		if(mySprite.GetCurAnim().index == 2)
		{
			mySprite.DoAnim(2);
		}
	}

	public void KillZombie(int a_weapon, bool isGameOver )
	{
		// The hit sound plays even while she is invincible, though no damage is applied.
		hitSound.Play();
		
		if(isInvincible == false)
		{
			isInvincible = true;
			
			// Damage per weapon code: 1, 2 and 3 deal that many points; 4, 6, 7, 8 and 12 deal 5;
			// 5, 9 and 11 deal 20. Any other code deals nothing but still starts invincibility.
			switch(a_weapon)
			{
			case 1:
				life--;
				break;
				
			case 2:
				life -= 2;
				break;
				
			case 3: 
			
				life -= 3;
				break;
				
			case 4: 
				
				life -= 5;

				break;
			case 5:
				life -= 20;
				break;

			case 6: 
				
				life -= 5;
				
				break;
			case 7: 
				
				life -= 5;
				
				break;
				
			case 8:
				
				life -= 5;


				// Weapon 8 also shows the cannon-hit effect, which DestroyGranny hides again.
				cannonHit.Hide(false);
				cannonHit.DoAnim(0);

				break;
				
			case 9:
				
				life -= 20;
				
				break;
		
			case 11:
				life -= 20;
				break;
			case 12: 
				
				life -= 5;
				
				break;
			}
		}
		
		
		// isKilled makes the kill count, points and death sound happen once, even if more hits
		// land during the death animation.
		if(life <= 0 && isKilled == false)
		{
			
			myState = ZOMBIE_STATE.ZOMBIE_DEATH;
			
			isKilled = true;
			moveSpeed = 0f;
			
			if(!isGameOver)
			{
				gameManager.AddToZombieKills(zombieType, a_weapon);
			}
			
			// Weapons 5 and 11 still record the kill, outside game over, but award no 100 points.
			if(a_weapon != 5 && a_weapon != 11)
			{
				gameManager.AddPoints(100);
			}
			
			deathSound.Play();
		}
		
	}
	
	public bool IsKilled()
	{
		return(isKilled);
	}
	
	public int GetLife()
	{
		return life;
	}

	public bool GetIsInPosition()
	{
		return isInPosition;
	}

	public bool GetIsActive()
	{
		return isActive;
	}

	public void SetStartPosition(Vector3 a_startPos)
	{
		gameObject.active = true;
		
		// She is placed at x -1500 first; SetUpZombie then moves her to x ±1000 and keeps the
		// given y and z.
		myTransform.position = new Vector3( -1500, a_startPos.y, a_startPos.z );
		
		SetUpZombie();
		
		isActive = true;
	}
	
	private void DestroyGranny()
	{
		// Tells the manager first, then disables the object and resets the run's timers and flags
		// so SetStartPosition can reuse it.
		gameManager.DeactivateGranny();
		
		gameObject.active = false;
		
		myTransform.position = new Vector3( -1500f, 0f, 0f );
		
		currentMoveSpeed = moveSpeed;
		currentLife = life;
		isActive = false;
		isKilled = false;
		
		myState = ZOMBIE_STATE.ZOMBIE_RUN;

		currentCatTimer = catTimer;
		firstThrow = true;
		isAttacking = false;
		hasRoared = false;
		isInvincible = false;

		//	Reset Cannon Hit Sprite and Anim
		cannonHit.Hide(true);
		cannonHit.StopAnim();
	}



	public void Reset()
	{
		// Also resets the cat, which DestroyGranny on its own leaves alone.
		DestroyGranny();
		catController.Reset();
	}


	#endregion
}
