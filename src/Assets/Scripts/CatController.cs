/*
 * Runs a spinning cat enemy that flies from a start point toward a random target. SetStartPos
 * activates and aims it. Update moves and rotates it unless the game is paused, and clears
 * invincibility once the cat is 100 units past its start. Hitting a Defence object costs 5 lives.
 * When the death animation completes, the cat returns to an inactive, reset state.
 */
using UnityEngine;

public class CatController : MonoBehaviour {

	private Vector3 targetPos;
	private Transform myTransform;

	private float moveSpeed;
	private float rotateSpeed;

	private GameObject gameManagerObject;
	private GameManager gameManager;

	private bool isKilled;
	
	private Vector3 startPos;
	private bool fromLeft;
	
	private bool isInvincible;

	private PackedSprite sprite;
	
	private bool didHitDefenceObject;
	
	private int zombieType;
	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		
		targetPos = RandomPos();
		
		moveSpeed = 400;
		rotateSpeed = -500;
		
		gameManagerObject = GameObject.Find("GameManager");
		gameManager = gameManagerObject.GetComponent<GameManager>();

		gameObject.active = false;

		isKilled = false;

		startPos = Vector3.zero;
		
		isInvincible = true;

		sprite = GetComponent<PackedSprite>();
		sprite.SetAnimCompleteDelegate(new SpriteBase.AnimCompleteDelegate(animComplete));
		
		didHitDefenceObject = false;
		
		zombieType = 8;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!gameManager.GetIsPaused())
		{
			Vector3 moveDirection = targetPos - myTransform.position;
			moveDirection.Normalize();
			
			if(moveDirection.x < 0)
			{
				// Cats heading left spin the opposite way; the sign stays positive until
				// DestroyCat restores -500.
				rotateSpeed = Mathf.Abs(rotateSpeed);
			}
			
			myTransform.Rotate(Vector3.forward, rotateSpeed * Time.deltaTime);
			
			myTransform.Translate(moveSpeed * Time.deltaTime * moveDirection, Space.World);
			
			if(fromLeft)
			{
				if(transform.position.x > startPos.x + 100)
				{
					isInvincible = false;
				}
			}
			if(!fromLeft)
			{
				if(transform.position.x < startPos.x - 100)
				{
					isInvincible = false;
				}
			}
		}
	}

	Vector3 RandomPos()
	{
		float xRand, yRand;
		
		if(Manager.Instance().GetMapType() == GameManager.MAP_TYPE.MAP_STRAIGHT_LINE)
		{
			xRand = 600.0f;
			// Integer range, so y is a whole number from -200 to 199; z copies y.
			yRand = Random.Range(-200, 200);
		}
		else
		{
			xRand = 0.0f;
			yRand = Random.Range(-50, 50);
		}
		float zRand = yRand;
		return new Vector3(xRand, yRand, zRand);
	}

	void OnTriggerEnter(Collider a_other)
	{
		if(a_other.tag == "Defence" && isKilled == false)
		{
			didHitDefenceObject = true;
		
			moveSpeed = 0;
			gameManager.TakeLife(5);
			gameManager.ShakeDefenceObject();
			rotateSpeed = 0;

			// KillCat does nothing while isInvincible is still set, so a cat reaching defence
			// within 100 units of its start costs lives but is not killed.
			KillCat();
		}
	}

	public void KillCat()
	{
		if(isKilled == false && isInvincible == false)
		{
			sprite.DoAnim(0);
			
			isKilled = true;
			// Kills caused by reaching the defence are not added to the zombie kill count.
			if(!didHitDefenceObject)
			{
				gameManager.AddToZombieKills(zombieType, 1);
			}
		}
	}

	void animComplete(SpriteBase sprt)
	{
		DestroyCat();
	}

	public bool IsKilled()
	{
		return isKilled;
	}

	void DestroyCat()
	{
		gameObject.active = false;
		moveSpeed = 400;
		rotateSpeed = -500;
		
		isKilled = false;
		isInvincible = false;
		didHitDefenceObject = false;

		sprite.StopAnim();
	}

	public void SetStartPos(Vector3 start)
	{
		gameObject.active = true;
		transform.position = start;
		startPos = start;
		targetPos = RandomPos();
		
		// fromLeft decides in which direction the 100-unit invincibility distance is measured.
		if(targetPos.x > startPos.x)
		{
			fromLeft = true;
		}
		else
		{
			fromLeft = false;
		}
	}

	public void Reset()
	{
		DestroyCat();
	}
}
