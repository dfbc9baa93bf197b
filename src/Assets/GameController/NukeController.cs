using UnityEngine;

public class NukeController : MonoBehaviour {
	
	// Variables for the nuke
	private float fadeOutTimer;
	private float currentFadeOutTime;
	private PackedSprite mySprite;
	private bool doKill;
	
	// Use this for initialization
	void Start () {
		gameObject.active = false;
		mySprite = GetComponent<PackedSprite>();
		fadeOutTimer = currentFadeOutTime = 2.0f;
		doKill = true;
	}
	
	// Do our own private update function
	public void PrivateUpdate () {
		
		if(currentFadeOutTime > 0.0f)
		{
			currentFadeOutTime -= Time.deltaTime;
			// Alpha falls from 1 to 0. One second in, 1 / 2 gives 0.5.
			float percentage = currentFadeOutTime / fadeOutTimer;
			Color fadeOut = new Color(129f / 255f, 1f, 1f, percentage);
			mySprite.SetColor( fadeOut );
		}
		else
		{
			DestroyNuke();
		}

		// Killing is active only for the first 0.2 s of the 2 s fade, while the timer is above
		// 1.8.
		if(currentFadeOutTime <= 1.8f)
		{
			doKill = false;
		}
	}
	
	// OH CRAP A NUKE HAS BEEN SET OFF!!!1
	public void Explode()
	{
		gameObject.active = true;
		transform.position = new Vector3(0,0,-250); // Move it in the camera
		currentFadeOutTime = fadeOutTimer; // Play all of the time once this happens (so cool!)
		GetComponent<AudioSource>().Play();
		doKill = true;
	}
	
	void OnTriggerStay(Collider other)
	{
		if(doKill)
		{
		if(other.tag == "Zombie")
		{
			other.GetComponent<ZombieController>().KillZombie(5, false);
		}
		
		if(other.tag == "Granny")
		{
			other.GetComponent<GrannyController>().KillZombie(5, false);
		}
		}
	}
	
	void DestroyNuke()
	{
		gameObject.active = false;
		transform.position = new Vector3(-1000,0,-250);
	}
}
