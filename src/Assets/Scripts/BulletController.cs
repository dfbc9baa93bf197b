/*
 * Moves a pooled bullet and damages the zombies and grannies it hits. SetUp activates it at a
 * position. PrivateUpdate, called externally, moves it leftward for trail bullets or along a set
 * direction for turret bullets. DestroyBullet hands it back to the trail or to its parent turret
 * once it hits something or leaves the play area.
 */
using UnityEngine;

public class BulletController : MonoBehaviour {

	private Transform myTransform;
	private float moveSpeed;

	private bool isTurretBullet;

	private Camera gameScreenCam;
	
	private Vector3 Direction;

	private TurretController parentTurret;

	// Use this for initialization
	void Start () 
	{
		myTransform = transform;
		moveSpeed = 1000;
		gameObject.active = false;
		gameScreenCam = Camera.allCameras[1];

	}
	
	public void PrivateUpdate () 
	{
		float velocity = moveSpeed * Time.deltaTime;
		
		if(!isTurretBullet)
		{
			// Facing 180 degrees about z makes local right point along world -x, so trail bullets
			// travel left at 1000 units per second.
			transform.localEulerAngles = new Vector3(0, 0, 180);
			transform.Translate(Vector3.right * velocity);
		}
		else
		{
			transform.Translate(Direction * velocity, Space.World);
		}

		if(!isTurretBullet)
		{
			// Trail bullets are culled by position rather than by camera bounds.
			if(myTransform.position.x < -520)
			{
				DestroyBullet();
			}
		}

		if(isTurretBullet && IsOffScreen())
		{
			DestroyBullet();
		}
	
	}

	void OnTriggerEnter(Collider other)
	{
		
		if (other.tag == "Zombie")
		{
			if(other.GetComponent<ZombieController>().IsKilled() == false)
			{
				if(isTurretBullet)
				{
					// Turret bullets pass 12 and trail bullets 3 to KillZombie; a target already
					// killed takes no damage and does not stop the bullet.
					other.GetComponent<ZombieController>().KillZombie(12, false);
				}
				else
				{
					other.GetComponent<ZombieController>().KillZombie(3, false);
				}
				
				DestroyBullet();
			}
		}
		
		if (other.tag == "Granny")
		{
			if(other.GetComponent<GrannyController>().IsKilled() == false)
			{
				if(isTurretBullet)
				{
					other.GetComponent<GrannyController>().KillZombie(12, false);
				}
				else
				{
					other.GetComponent<GrannyController>().KillZombie(3, false);
				}
				
				DestroyBullet();
			}
		}
	}

	public void SetUp(Vector3 position, bool a_isTurretBullet)
	{
		isTurretBullet = a_isTurretBullet;
		gameObject.active = true;
		transform.position = position;
		GetComponent<AudioSource>().Play();
	}

	void DestroyBullet()
	{
		if(!isTurretBullet)
		{
			GameObject.Find("Trail").GetComponent<TrailController>().DeactivateBullet(this);
		}
		else if( parentTurret != null)
		{
			parentTurret.DeactivateBullet(this);
		}
		// Parked at the trail cull line and deactivated until SetUp reuses it.
		transform.position = new Vector3(-520, 0, 0);
		gameObject.active = false;
	}

	bool IsOffScreen()
	{
		//makes sure the bullet has been set up properly
		if(transform == null)
			return true;
		if(gameScreenCam == null)
		{
			// Camera index 1 is fetched again if the field is still unset.
			gameScreenCam = Camera.allCameras[1];
		}

		
		Vector3 screenPos = gameScreenCam.WorldToScreenPoint(transform.position);
		if(screenPos.x < 0)
			return true;

		if(screenPos.x > gameScreenCam.pixelWidth)
			return true;

		if(screenPos.y < 0)
			return true;

		if(screenPos.y >  gameScreenCam.pixelHeight)
			return true;

		return false;
	}

	public void SetShootDirection(Vector3 direction)
	{
		// Direction is used unnormalised, so speed scales with its length. The z angle comes from
		// Atan2, so (0,1) gives 90 degrees.
		Direction = direction;
		
		Vector2 _direction = new Vector2(direction.x, direction.y);
		
		//Find the Angle between the Vector2.right and this Direction
		float angle = Mathf.Atan2(_direction.y, _direction.x);
		//Convert the Angle to degrees
		float convertToDegrees = angle * Mathf.Rad2Deg;
		//Rotate the bullet so that it faces the direction it travels in.
		transform.localEulerAngles = new Vector3(0, 0, convertToDegrees);
		
	}

	public void SetParentTurret(TurretController turret)
	{
		parentTurret = turret;
	}
}
