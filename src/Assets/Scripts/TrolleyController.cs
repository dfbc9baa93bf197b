/*
 * Tracks a trolley's five hits of life, using an invincibility flag that it shares with the
 * blink-in routine to ignore further hits for a short time after each one. The hit that empties
 * its life starts a delayed hide of the trolley sprite, plays the explosion animation and sound,
 * and enables the explosion physics object. When that animation completes, the explosion is hidden
 * again and the game manager starts the respawn timer. Reset restores the timers, life and
 * visibility, and BlinkIn toggles the sprite every half second for three seconds while the trolley
 * stays invincible.
 */
using UnityEngine;
using System.Collections;

public class TrolleyController : MonoBehaviour
{
	// Invincible section
	bool isInvincible;
	float invincibleTimer;
	float currentInvincibleTime;
	
	// Sprites
	PackedSprite sprite;
	public PackedSprite explosion;
	public GameObject explosionPhysics;
	public AudioSource explosionSound;

	// Trolley life
	float hideTimer;
	float currentHideTime;
	int life;

	// Initialisation
	void Start()
	{
		sprite = GetComponent<PackedSprite>();
		isInvincible = false;
		// BeInvincible counts currentInvincibleTime down each frame and then restores it from
		// invincibleTimer, so a hit blocks further hits for about 0.3 seconds.
		invincibleTimer = currentInvincibleTime = 0.3f;
		life = 5;
		explosionPhysics.active = false;
		hideTimer = currentHideTime = 0.54f;
		sprite.GetAnim("Hit").onAnimEnd = UVAnimation.ANIM_END_ACTION.Revert_To_Static;
		explosion.SetAnimCompleteDelegate(ExplosionFinished);
	}

	// Trolley has been hit
	public void Hit()
	{
		// Not invincible
		if (!isInvincible)
		{
			StartCoroutine(BeInvincible());
			--life;
			sprite.DoAnim("Hit");
			// Only the hit that takes life from 1 to 0 explodes the trolley; later hits push life
			// below zero without repeating it.
			if (life == 0)
			{
				StartCoroutine(HideTrolley());
				explosion.Hide(false);
				explosion.DoAnim("Explode");
				if(!explosionSound.isPlaying)
				{
					explosionSound.Play();
				}
				explosionPhysics.active = true;
			}
		}
	}
	
	// To get rid of one hit per collision
	// Invincible timer
	IEnumerator BeInvincible()
    {
		isInvincible = true;
        while (currentInvincibleTime > 0.0f)
        {
            currentInvincibleTime -= Time.deltaTime;
            yield return 0;
        }
		currentInvincibleTime = invincibleTimer;
		isInvincible = false;
		yield break;
    }

	// Hide the trolley
	IEnumerator HideTrolley()
    {
        while (currentHideTime > 0.0f)
        {
            currentHideTime -= Time.deltaTime;
            yield return 0;
        }
		sprite.Hide(true);
		yield break;
    }

	// Reset the Trolley's parameters
	public void Reset()
	{
		isInvincible = false;
		currentInvincibleTime = invincibleTimer;
		currentHideTime = hideTimer;
		life = 5;
		explosionPhysics.active = false;
		if(sprite == null)
		{
			sprite = GetComponent<PackedSprite>();
		}
		sprite.Hide(false);
	}
	
	// Exploding Animation finished
	void ExplosionFinished(SpriteBase sprt)
	{
		explosion.Hide(true);
		explosionPhysics.active = false;
		GameObject.Find("GameManager").GetComponent<GameManager>().StartTrolleyRespawnTime();
	}

	// Blinking routine
	public IEnumerator BlinkIn()
	{
		isInvincible	= true;
		float blinkTime	= 0.5f;
		float spawnTime	= 3.0f;
		while (spawnTime > 0.0f)
		{
			spawnTime	-= Time.deltaTime;
			blinkTime	-= Time.deltaTime;
			if(blinkTime <= 0.0f)
			{
				if(sprite.IsHidden())
				{
					sprite.Hide(false);
				}
				else
				{
					sprite.Hide(true);
				}
				blinkTime	= 0.5f;
			}
			yield return 0;
		}
		sprite.Hide(false);
		isInvincible	= false;
	}
}
