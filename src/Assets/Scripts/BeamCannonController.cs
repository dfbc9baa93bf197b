/*
 * Runs a beam cannon through appear, fire and dismiss phases. SpawnCannon plays the appear
 * animation. When animation index 1 completes, AnimationFinished marks the cannon spawned and
 * shows the beam. The externally called PrivateUpdate then starts one coroutine that widens the
 * beam. DismissCannon shrinks the beam and plays Recede, and after dismissAnimTime Reset parks the
 * cannon at (4000,4000,4000).
 */
using UnityEngine;
using System.Collections;

public class BeamCannonController : MonoBehaviour
{
	PackedSprite sprite;

	public PackedSprite beamStart;

	bool spawned;

	float dismissAnimTime;

	public GameObject beam;

	/// <summary>
	/// X scale of the beam, shared by the widening and shrinking coroutines.
	/// </summary>
	float beamWidth;
	
	float shootTimer;

	float currentShootTime;

	/// <summary>
	/// Keeps PrivateUpdate to one widening coroutine per spawn; only Reset clears it.
	/// </summary>
	bool isShooting;

	public AudioSource beamSound;

	// Use this for initialization
	void Start ()
	{
		sprite = GetComponent<PackedSprite>();
		sprite.SetAnimCompleteDelegate(new SpriteBase.AnimCompleteDelegate(AnimationFinished));
		spawned = false;

		beamStart.Hide(true);
		beam.active = false;

		dismissAnimTime = 0.4f;
		currentShootTime = shootTimer = 0.03f;
		beamWidth = 0;

		beam.transform.localScale = new Vector3(beamWidth, 1, 1);
		beam.GetComponent<PackedSprite>().Hide(false);
		isShooting = false;
	}

	public void PrivateUpdate()
	{
		if(spawned)
		{
			currentShootTime -= Time.deltaTime;
			if(currentShootTime <= 0.0f)
			{
				currentShootTime = shootTimer;
			
				if(!isShooting)
				{
					StartCoroutine(ShootBeamSegment());

					isShooting = true;
				}
			}
		}
	}

	public void SpawnCannon(Vector3 position)
	{
		sprite.PlayAnim("Cannon Appear");
		// The cannon sits 100 units left of the requested point, the same offset SetPosition
		// applies.
		position.x -= 100;
		transform.position = position;
	}

	void AnimationFinished(SpriteBase sprt)
	{
		if(sprt.CurAnimIndex == 1)
		{
			if(spawned == false)
			{
				spawned = true;
				beamStart.Hide(false);
				beam.active = true;
				beamStart.PlayAnim("Beam Start Pulse");
				sprite.PlayAnim("Cannon Pulse");
			}
		}
	}

	public void DismissCannon()
	{
		StartCoroutine(DisableBeam());
		sprite.DoAnim("Recede");
		StartCoroutine(FinishDismissingCannon());
	}

	void Reset()
	{
		spawned = false;
		transform.position = new Vector3(4000, 4000, 4000);
		beamWidth = 0;
		beam.transform.localScale = new Vector3(beamWidth, 1, 1);
		isShooting = false;
	}

	IEnumerator FinishDismissingCannon()
	{
		float currentAnimTime = dismissAnimTime;

		while(currentAnimTime > 0.0f)
		{
			currentAnimTime -= Time.deltaTime;
			yield return 0;
		}
		Reset();
	}

	IEnumerator ShootBeamSegment()
	{
		beamSound.Play();
		// Growing by 0.1 per frame, the width reaches 1 in about ten frames.
		while(beam.transform.localScale.x < 1)
		{
			beamWidth += 0.1f;
			
			beam.transform.localScale = new Vector3(beamWidth, 1, 1);
		
			yield return 0;
		}
	}

	IEnumerator DisableBeam()
	{
		while(beam.transform.localScale.x > 0)
		{
			beamWidth -= 0.1f;
			
			beam.transform.localScale = new Vector3(beamWidth, 1, 1);
			
			yield return 0;
		}
		// The last 0.1 step can overshoot below zero, so the scale is clamped back to 0.
		if(beam.transform.localScale.x < 0)
		{
			beam.transform.localScale = new Vector3(0, 1, 1);
		}
		beamSound.Stop();
		beamStart.StopAnim();
		beamStart.Hide(true);
		beam.active = false;
	}

	public void SetPosition(Vector3 pos)
	{
		pos.x -= 100;
		transform.position = pos;
	}
}
