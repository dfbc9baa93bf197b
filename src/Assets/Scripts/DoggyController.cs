/*
 * A dog wanders to random points within the bounds from SetScreenBounds until the blade transforms
 * it. Once the transform animation (index 1) ends, it runs at the defence, and while it touches
 * the defence it takes 10 life each second. A gnome hit plays the death animation, and Leave sends
 * it off the nearest side. The dog goes back to the GameManager when its death animation ends,
 * when it passes x ±900, or on ResetDoggy. SetStartPosition must run before any other call,
 * because it fetches the sprite and the GameManager that the rest of the class uses.
 */
using UnityEngine;

public class DoggyController : MonoBehaviour 
{
	#region Enums
	
	protected enum DOGGY_STATE { DOGGY_WANDER, DOGGY_TRANSFORM, DOGGY_RUN, DOGGY_ATTACK, DOGGY_DEATH, DOGGY_LEAVE };
	
	#endregion
	
	#region MemberVariables
	
	private DOGGY_STATE myState;
	private PackedSprite sprite;
	private GameManager gameManager;
	
	private Vector3 curHeading;
	private Vector3 targetPos;
	private float moveSpeed;
	private float attackTimer;
	private bool isPlaced;
	
	private int maxHoriz;
	private int minHoriz;
	private int maxHeight;
	private int minHeight;
	
	#endregion
	
	#region UnityFunctions
	
	void Start()
	{
		// Pooled dogs wait, put away, until placed
		if(!isPlaced)
		{
			gameObject.active = false;
		}
	}
	
	public void PrivateUpdate()
	{
		// While the game is paused, the sprite's animation is paused and the dog does not move.
		if(gameManager.GetIsPaused())
		{
			sprite.PauseAnim();
			return;
		}
		if(!sprite.IsAnimating())
		{
			sprite.UnpauseAnim();
		}
		
		if(myState == DOGGY_STATE.DOGGY_WANDER)
		{
			// Wander about, a new spot once there
			if((targetPos - transform.position).sqrMagnitude < 100f)
			{
				targetPos = RandomTarget();
			}
			curHeading = (targetPos - transform.position).normalized;
		}
		else if(myState == DOGGY_STATE.DOGGY_ATTACK)
		{
			attackTimer += Time.deltaTime;
			// Each full second of attacking costs 10 life and shakes the defence; the timer then
			// starts again.
			if(attackTimer >= 1f)
			{
				gameManager.TakeLife(10);
				gameManager.ShakeDefenceObject();
				attackTimer = 0;
			}
		}
		
		// Face the way it runs
		if(curHeading.x < 0)
		{
			transform.eulerAngles = new Vector3(0f, 180f, 0f);
		}
		else
		{
			transform.eulerAngles = new Vector3(0f, 0f, 0f);
		}
		// The move is made in world space, so the 180-degree turn used for facing does not reverse
		// the direction of travel.
		transform.Translate(curHeading * moveSpeed * Time.deltaTime, Space.World);
		
		// Gone off screen
		if(Mathf.Abs(transform.position.x) > 900f)
		{
			gameManager.DeactivateDoggyZombie(this);
		}
	}
	
	void OnTriggerStay(Collider a_other)
	{
		// Only a running dog starts an attack; OnTriggerStay fires on every frame of contact, so
		// without the state check the attack would restart and reset its timer each frame.
		if(a_other.tag == "Defence" && myState == DOGGY_STATE.DOGGY_RUN)
		{
			SetState(DOGGY_STATE.DOGGY_ATTACK, 0, 3);
			attackTimer = 0;
		}
	}
	
	#endregion
	
	#region MemberFunctions
	
	public void SetScreenBounds(int a_maxHoriz, int a_minHoriz, int a_maxHeight, int a_minHeight)
	{
		maxHoriz = a_maxHoriz;
		minHoriz = a_minHoriz;
		maxHeight = a_maxHeight;
		minHeight = a_minHeight;
	}
	
	public void SetStartPosition(Vector3 a_startPos)
	{
		sprite = GetComponent<PackedSprite>();
		sprite.SetAnimCompleteDelegate(AnimComplete);
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		
		// Marking the dog as placed stops Start from deactivating it if Start runs after this
		// call.
		isPlaced = true;
		gameObject.active = true;
		gameObject.tag = "Doggy";
		transform.position = a_startPos;
		targetPos = RandomTarget();
		SetState(DOGGY_STATE.DOGGY_WANDER, 120f, 0);
	}
	
	// Hit by the blade: turns into a zombie dog
	public void TransformDoggy()
	{
		// Only a wandering dog can transform; the new tag is what later lets Leave tell a
		// transformed dog from one that has not transformed.
		if(myState == DOGGY_STATE.DOGGY_WANDER)
		{
			gameObject.tag = "TransformedDoggy";
			SetState(DOGGY_STATE.DOGGY_TRANSFORM, 0, 1);
		}
	}
	
	public void HitByGnome()
	{
		// Checking the state first means a dog that is already dying is not scored a second time.
		if(myState != DOGGY_STATE.DOGGY_DEATH)
		{
			SetState(DOGGY_STATE.DOGGY_DEATH, 0, 4);
			gameManager.AddToZombieKills(9, 2);
			gameManager.AddPoints(10);
		}
	}
	
	// The granny is coming: run off the nearest side
	public void Leave()
	{
		if(myState != DOGGY_STATE.DOGGY_DEATH)
		{
			if(transform.position.x < 0)
			{
				curHeading = Vector3.left;
			}
			else
			{
				curHeading = Vector3.right;
			}
			
			// Both kinds of dog leave at 400, an untransformed one with animation 0 and a
			// transformed one with the run animation 2.
			if(gameObject.tag == "Doggy")
			{
				SetState(DOGGY_STATE.DOGGY_LEAVE, 400f, 0);
			}
			else
			{
				SetState(DOGGY_STATE.DOGGY_LEAVE, 400f, 2);
			}
		}
	}
	
	public void ResetDoggy()
	{
		transform.position = new Vector3(-1000f, -1000f, 0f);
		sprite.StopAnim();
		gameManager.DeactivateDoggyZombie(this);
	}
	
	void SetState(DOGGY_STATE a_state, float a_speed, int a_anim)
	{
		myState = a_state;
		moveSpeed = a_speed;
		sprite.PlayAnim(a_anim);
	}
	
	Vector3 RandomTarget()
	{
		// The same random value is used for y and z, so the dog's depth follows its height on
		// screen.
		float y = Random.Range(minHeight, maxHeight);
		return new Vector3(Random.Range(minHoriz, maxHoriz), y, y);
	}
	
	void AnimComplete(SpriteBase sprt)
	{
		// Transformed: run at the defence
		if(sprite.GetCurAnim().index == 1)
		{
			SetState(DOGGY_STATE.DOGGY_RUN, 300f, 2);
			if(gameManager.GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
			{
				curHeading = Vector3.right;
			}
			else
			{
				// On maps that are not a straight line, the dog heads for the fixed point (25, 75,
				// 75) and not simply to the right.
				curHeading = (new Vector3(25, 75, 75) - transform.position).normalized;
			}
		}
		// Dead
		else if(sprite.GetCurAnim().index == 4)
		{
			gameManager.DeactivateDoggyZombie(this);
		}
	}
	
	#endregion
}
