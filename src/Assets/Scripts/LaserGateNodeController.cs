/*
 * Runs a laser gate made of two nodes with a lightning sprite between them. SetPosition places and
 * orients the pair and plays their emerge animation; when animation index 0 completes, the
 * electricity physics switch on and the beam starts growing. The beam widens to 230, holds for 5
 * s, shrinks back to zero, both nodes recede, and after a short countdown DeactivateGate parks the
 * gate and tells the Trail object's TrailController.
 */
using UnityEngine;

public class LaserGateNodeController : MonoBehaviour 
{
	private LaserGateNodeController partner;
	private float distanceAllowedAppart;
	
	private PackedSprite sprite;
	
	public PackedSprite secondNode;

	public GameObject electrictyPhysics;
	
	private bool doEngageLightning;
	private bool doDisengageLightning;
	private bool doCountdownToRemove;
	
	private bool lightningInPosition;

	public PackedSprite lightning;
	
	private bool isOnLeft;
	
	/// <summary>
	/// Full beam width, which also centres the pair vertically in SetPosition.
	/// </summary>
	private float lightningWidth;
	
	private float lifeTimer;
	private float currentTime;
	
	private float removeTimer;
	private float currentRemoveTimer;

	public AudioSource nodeUpSound;
	public AudioSource electricitySound;

	void Start() 
	{
		sprite = GetComponent<PackedSprite>();

		lightningInPosition = false;
		doEngageLightning = false;
		doDisengageLightning = false;
		
		sprite.SetAnimCompleteDelegate(AnimComplete);
		
		lightning.SetSize(0, lightning.height);
		
		lightningWidth = 230f;
		
		electrictyPhysics.active = false;
		
		lifeTimer = currentTime = 5f;
		// Later cycles use the 0.7 s remove countdown that DeactivateGate sets.
		removeTimer = currentRemoveTimer = 1f;
	}
	
	public void PrivateUpdate() 
	{	
		if(doEngageLightning)
		{	
			if(!electricitySound.isPlaying)	electricitySound.Play();
			
			// Width changes by 60 per frame, not per second: 0, 60, 120, 180, then 240, which is
			// clamped to 230 on the fourth frame.
			lightning.SetSize(lightning.width + 60f, lightning.height);
			if(lightning.width > lightningWidth) 
			{
				lightning.SetSize(lightningWidth, lightning.height);
					
				doEngageLightning = false;
				
				lightningInPosition = true;
				
			}
		}
		
		// The 5 s hold counts only once the beam is fully out.
		if(lightningInPosition && !doDisengageLightning)
		{
			currentTime -= Time.deltaTime;
			
			if(currentTime <= 0)
			{
				doDisengageLightning = true;
			}
		}
		
		if(doDisengageLightning && !doCountdownToRemove)
		{
			if(electricitySound.isPlaying)	electricitySound.Stop();
			
			// Shrinking mirrors growth: 230, 170, 110, 50, then -10, which is clamped to 0 on the
			// fourth frame, when the physics switch off and both nodes recede.
			lightning.SetSize(lightning.width - 60f, lightning.height);
			if(lightning.width < 0f)
			{
				electrictyPhysics.active = false;
				
				lightning.SetSize(0f, lightning.height);
				
				sprite.DoAnim("Recede");
				secondNode.DoAnim("Recede");
				
				doCountdownToRemove = true;
			}
		}
		
		if(doCountdownToRemove)
		{
			currentRemoveTimer -= Time.deltaTime;
			
			if(currentRemoveTimer <= 0)
			{
				DeactivateGate();
			}
		}
	}

	public void SetPosition( Vector3 a_position) 
	{
		// Lowers the pair by half the beam width and sets z to y, so a point at y 100 gives y and
		// z of -15.
		a_position.y -= lightningWidth / 2;
		a_position.z = a_position.y;

		// Left of x -75 the gate is turned 180 degrees about y, and the local z offsets are
		// negated to match.
		if(a_position.x < -75f)
		{
			transform.localEulerAngles = new Vector3(0, 180, 0);
			
			Vector3 tempPos = lightning.transform.localPosition;
			tempPos.z = -10;
			
			Vector3 tempPos2 = secondNode.transform.localPosition;
			tempPos2.z = -216;
		
			secondNode.transform.localPosition = tempPos2;
			lightning.transform.localPosition = tempPos;
			
		}
		else
		{
			transform.localEulerAngles = new Vector3(0, 0, 0);
			
			Vector3 tempPos = lightning.transform.localPosition;
			tempPos.z = 10;
			
			Vector3 tempPos2 = secondNode.transform.localPosition;
			tempPos2.z = 216;
			
			secondNode.transform.localPosition = tempPos2;
			lightning.transform.localPosition = tempPos;
			
		}
		
		transform.position = a_position;

		nodeUpSound.Play();

		secondNode.PlayAnim("Emerge");
		sprite.PlayAnim("Emerge");
	}
	
	public void EngageLightning()
	{
		doEngageLightning = true;
		lightningInPosition = false;
		
	}
	
	private void AnimComplete(SpriteBase sprt)
	{	
		if(sprt.CurAnimIndex == 0)
		{	
			EngageLightning();
			electrictyPhysics.active = true;
		}
	}
	
	public void DeactivateGate()
	{
		if(electricitySound.isPlaying)	electricitySound.Stop();
		
		// Needs an object named Trail with a TrailController in the scene.
		GameObject trailObject = GameObject.Find("Trail");
		TrailController trailScript = trailObject.GetComponent<TrailController>(); 
		trailScript.DeactivateLaserGate();
		
		transform.position = new Vector3(-1000, -1000, -1000);
		
		doEngageLightning = false;
		electrictyPhysics.active = false;
		
		lightningInPosition = false;
		doDisengageLightning = false;
		doCountdownToRemove = false;
		
		lightning.SetSize(0f, lightning.height);
		
		lifeTimer = currentTime = 5f;
		removeTimer = currentRemoveTimer = 0.7f;
	}
}
