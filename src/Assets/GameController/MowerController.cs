using UnityEngine;

public class MowerController : MonoBehaviour {
	
	// Our two audio sources
	public AudioSource startSound;
	public AudioSource mowSound;
	
	// Variables for the lawn mower
	private Vector3 targetPos;
	private bool doMove;
	private float moveSpeed;
	private int windowSize;
	
	// Use this for initialization
	void Start () {
		gameObject.active = false;
		doMove = false;
		windowSize = 10;
		moveSpeed = 750;
	}
	
	public void PrivateUpdate () {
		if(doMove)
		{
			Vector3 dir = (targetPos - transform.position).normalized;
			// Clamping the step to the remaining distance stops overshoot. At 750 units/s and 0.02
			// s per frame the step is 15, but with 5 units left it moves only 5.
			transform.Translate(dir * Mathf.Min(moveSpeed * Time.deltaTime, (targetPos - transform.position).magnitude));
			
			if(isInPosition() == true)
			{
				doMove = false;
				transform.position = targetPos;
			}
		}
		
		// Once the start sound is done, keep the mow sound playing
		if(!startSound.isPlaying && !mowSound.isPlaying)
		{
			mowSound.Play();
		}
	}
	
	// Set a new position for the mower
	public void SetNewPos(Vector3 pos)
	{
		doMove = true;
		targetPos = pos;
	}
	
	// Start this thing up!
	public void StartUp()
	{
		gameObject.active = true;
		startSound.Play();
	}
	
	public void EndUse()
	{
		// Reset the mower position and do a few other things
		transform.position = new Vector3(-1000, 0, 0);
		mowSound.Stop();
		gameObject.active = false;
	}
	
	void OnTriggerStay(Collider other)
	{
		if(other.tag == "Zombie")
		{
			other.GetComponent<ZombieController>().KillZombie(4, false);
		}
		
		if(other.tag == "Granny")
		{
			other.GetComponent<GrannyController>().KillZombie(4, false);
		}
	}
	
	// Is he in position?!
	bool isInPosition()
	{
		Vector3 myPos = transform.position;
		
		// Arrival uses a 10-unit window on x and y only; z is never checked.
		if(myPos.x > targetPos.x + windowSize)
		{
			return false;
		}
		
		if(myPos.x < targetPos.x - windowSize)
		{
			return false;
		}
		
		if(myPos.y > targetPos.y + windowSize)
		{
			return false;
		}
		
		if(myPos.y < targetPos.y - windowSize)
		{
			return false;
		}
		
		return true;
	}
}
