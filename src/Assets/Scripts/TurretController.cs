using UnityEngine;
using System.Collections.Generic;

//=======================================
// Turret Controller
//=======================================
public class TurretController : MonoBehaviour
{
	// Life of Turret
	float lifeTimer;
	float currentLifeTime;
	
	// Sprite for Explosion
	public PackedSprite turretExplosion;
	public PackedSprite turretTop;
	public PackedSprite turretFire;
	
	// Prefab for bullet
	public GameObject bulletPrefab;
	public GameObject explosionPhysics;
	private List<BulletController> bullets;
	private List<BulletController> activeBullets;

	// Shooting values
	float shootTimer;
	float currentShootTime;
	// Direction the turret shoots in
	Vector3 shootDirection; 
	// Current rotation of the direction
	float currentRotation;	
	Quaternion rotation;

	// Initialisation
	void Start () 
	{
		// From back to front
		shootDirection = Vector3.left;
		// 5 s of life at one shot per 0.03 s gives about 166 shots.
		currentLifeTime = lifeTimer = 5.0f;
		currentShootTime = shootTimer = 0.03f;
		turretExplosion.SetAnimCompleteDelegate(ExplosionComplete);
		GetComponent<PackedSprite>().SetAnimCompleteDelegate(StartAnimFinished);
		turretTop.Hide(true);

		
		// Initialize the pool of bullets
		bullets = new List<BulletController>();

		// Temporary bullet					
		GameObject tempBullet = (GameObject)Instantiate(bulletPrefab);
		// Get the bullet controller component
		BulletController tempBulletConroller = tempBullet.GetComponent<BulletController>();
		tempBulletConroller.SetParentTurret(this);
		// Add the bullet to the pool
		bullets.Add(tempBulletConroller);
		// Expand the pool
		for (int i = 0; i < 20; i++)
		{
			tempBullet = (GameObject)Instantiate(bulletPrefab);
			tempBulletConroller = tempBullet.GetComponent<BulletController>(); 
			bullets.Add(tempBulletConroller);
			tempBulletConroller.SetParentTurret(this);
		}
		
		// Make a list to store all the active bullets	
		activeBullets = new List<BulletController>();
		
		currentRotation = 0.0f;
		// The explosion collider stays off until the life timer runs out.
		explosionPhysics.active = false;
		doShoot = false;
	}
	
	// The update is in private update because I wanted
	// To stop movement and shooting when the popup is matched 

	bool doShoot;

	public void PrivateUpdate()
	{
		if (doShoot)
		{
			currentLifeTime -= Time.deltaTime;
			// doShoot stays true after life ends, so Explode runs every frame; its IsAnimating
			// check keeps the animation from restarting.
			if (currentLifeTime <= 0.0f)
			{
				explosionPhysics.active = true;
				Explode();
			}
			else 
			{
				currentShootTime -= Time.deltaTime;		
				if (currentShootTime < 0.0f)
				{
					// Change the direction it is shooting every shot
					rotation = Quaternion.AngleAxis(currentRotation, Vector3.forward);
					Vector3 shootDir = rotation * shootDirection;
					
					ShootBullet(shootDir);
					currentShootTime = shootTimer;
					
					// Change the Angle of shooting
					float randDirection = Random.Range(0, 2);
					if (randDirection == 0)
					{
						// Averaging two angles in 90–269 clusters shots near 180, e.g. 100 and 200
						// give 150; left rotated by 180 aims right.
						float angle1 = Random.Range(90, 270);
						float angle2 = Random.Range(90, 270);
						currentRotation = (angle1 + angle2) / 2;
					}
					else
					{
						// Angles in 270–449 cluster near 360, which aims left.
						float angle1 = Random.Range(270, 450);
						float angle2 = Random.Range(270, 450);
						currentRotation = (angle1 + angle2) / 2;
					}
				}
			}
			// Active bullets only move while doShoot is set, including during the explosion.
			for (int i = 0; i < activeBullets.Count; i++)
			{
				activeBullets[i].PrivateUpdate();
			}
		}
	}
	
	// Set the position where the turret wants to popup
	public void SetPosition(Vector3 pos)
	{
		// Set the position where the turret appears
		transform.position = pos;
		// Shooting stays off until Emerge completes and StartAnimFinished turns it on.
		doShoot = false;
		// Run the popup
		GetComponent<PackedSprite>().PlayAnim("Emerge");
	}
	
	// Reset the turret for the next instance appearing
	public void Reset()
	{
		// Deactivate all the bullets still active
		DeactivateAllBullets();
		
		// Sprites
		turretFire.StopAnim();
		turretFire.Hide(true);
		GetComponent<PackedSprite>().Hide(false);
		turretExplosion.Hide(true);
		
		// Physics
		transform.position = new Vector3(2000, 2000, 2000);
		
		// Variables		
		currentLifeTime = lifeTimer;
		currentShootTime = shootTimer;
		currentRotation = 0.0f;
		
		explosionPhysics.active = false;
	}

	// Turret has been exploded
	void Explode()
	{
		turretTop.Hide(true);
		turretFire.Hide(true);
		GetComponent<PackedSprite>().Hide(true);
		turretExplosion.Hide(false);
		if(!turretExplosion.IsAnimating())
		{
			turretExplosion.PlayAnim("Explode");
		}
	}
	
	// Explosion Finished
	void ExplosionComplete(SpriteBase sprite)
	{
		// The scene must contain an object named Trail; the turret is handed back before
		// resetting.
		GameObject.Find("Trail").GetComponent<TrailController>().DeactivateTurret(this);	
		transform.position = new Vector3(2000, 2000, 2000);
		Reset();
	}
	
	// The start animation finished, so the turret can do shooting
	void StartAnimFinished(SpriteBase sprt)
	{
		doShoot = true;
		// Show the rotating top and the fire
		turretTop.Hide(false);
		if(!turretFire.IsAnimating())
		{
			turretFire.PlayAnim(0);
		}
		turretFire.Hide(false);
	}	

	// Shooting bullet
	void ShootBullet(Vector3 direction)
	{		
		// From PrivateUpdate the timer is already below zero, so this check passes there.
		currentShootTime -= Time.deltaTime;
		// Start shooting
		if (currentShootTime <= 0.0f)
		{
			// Reset the shooting timer
			currentShootTime = shootTimer;
			
			// If the bullet pool contains no bullets,
			// Create a new one and give it the set of parameters
			if (bullets.Count == 0)
			{
				// Bullet										
				GameObject newBullet = (GameObject)Instantiate(bulletPrefab);
				// A bullet made here joins the pool once returned, so the pool only grows.
				BulletController newBulletController = newBullet.GetComponent<BulletController>();
				activeBullets.Add(newBulletController);
				//- Need to make a little bit elevated 
				Vector3 tempPos = transform.position;					
				tempPos.y = tempPos.y + 36.77f;	
				newBulletController.SetUp(tempPos, true);		//Set the bullet with Set up function
				newBulletController.SetParentTurret(this);
				newBulletController.SetShootDirection(direction);					//set the direction to go
				
			}
			else
			{
				Vector3 tempPos = transform.position;					
				tempPos.y = tempPos.y + 36.77f;		
				bullets[0].SetUp(tempPos, true);
				bullets[0].SetParentTurret(this);		
				bullets[0].SetShootDirection(direction);							//Set the direction to go again
				
				activeBullets.Add(bullets[0]);	
				bullets.RemoveAt(0);
			}
		}
	}

	// Called when a bullet has stopped to deactivate it
	public void DeactivateBullet(BulletController bullet)
	{
		// Remove the bullet from active bullet list
		// Put in the inactive bullet pool
		bullets.Add(bullet);
		activeBullets.Remove(bullet);
	}

	// Called when the turret is to be shut off suddenly
	private void DeactivateAllBullets()
	{
		while (activeBullets.Count > 0)
		{
			// Parked far off screen and returned to the pool without going through
			// DeactivateBullet.
			activeBullets[0].transform.position = new Vector3(-4000.0f, -4000.0f, 0.0f);
			bullets.Add(activeBullets[0]);
			activeBullets.RemoveAt(0);
		}
	}
}
