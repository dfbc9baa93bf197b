/*
 * A spear that, once Fire is called, moves right at 1000 units a second for 0.15 s, then left at
 * 250 units a second for 0.6 s, then snaps back to its start. Zombies and grannies it touches
 * meanwhile are killed, and time does not advance while the game manager reports a pause.
 */
using UnityEngine;

public class SpearScript : MonoBehaviour {

	Vector3 startPos;
	
	float thrustTime;
	float returnTime;
	float currentTime;
	float thrustSpeed;
	float returnSpeed;
	bool isThrusting;
	
	GameManager gameManager;

	void Start()
	{
		startPos = transform.localPosition;
		thrustTime = 0.15f;
		returnTime = 0.6f;
		thrustSpeed = 1000;
		returnSpeed = 250;
		isThrusting = false;
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}

	// Thrust out fast, then slide back the same way
	void Update()
	{
		if(isThrusting && !gameManager.GetIsPaused())
		{
			currentTime += Time.deltaTime;
			if(currentTime < thrustTime)
			{
				transform.Translate(Vector3.right * thrustSpeed * Time.deltaTime);
			}
			else if(currentTime < thrustTime + returnTime)
			{
				transform.Translate(Vector3.left * returnSpeed * Time.deltaTime);
			}
			else
			{
				// Both legs are 150 units (1000 × 0.15 and 250 × 0.6), but frame steps rarely
				// split the times evenly, so snapping back removes the drift.
				transform.localPosition = startPos;
				isThrusting = false;
			}
		}
	}

	public void Fire()
	{
		if(!isThrusting)
		{
			isThrusting = true;
			currentTime = 0;
		}
	}

	void OnTriggerStay(Collider other)
	{
		if(isThrusting)
		{
			if(other.tag == "Zombie")
			{
				other.GetComponent<ZombieController>().KillZombie(6, false);
			}
			
			if(other.tag == "Granny")
			{
				other.GetComponent<GrannyController>().KillZombie(6, false);
			}
		}
	}
}
