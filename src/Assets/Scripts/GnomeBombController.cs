/*
 * Runs a gnome bomb that stays dormant until something touches it. SetUp activates it at a
 * position and takes 30 blood. Contact with a zombie, granny or transformed doggy arms it. After a
 * 0.3 s fuse, every zombie or granny still inside the trigger is killed each frame until the
 * explosion animation ends and FinishedExploding switches the bomb off.
 */
using UnityEngine;

public class GnomeBombController : MonoBehaviour 
{
	#region MemberVariables
	
	private float countDown;
	private CapsuleCollider explosion;
	
	private GameObject gameManager;
	private GameManager managerScript;
	
	private PackedSprite sprite;
	private Transform myTransform;
	
	private bool doExplode;
	private bool doKill;

	private bool playedSound;
	
	private float currentTimer;
	
	private float countdownTime;

	public AudioSource explosionSound;
	#endregion
	
	#region UnityFunctions
	void Start() 
	{
		countDown = 0.3f;
		
		gameManager = GameObject.Find("GameManager");
		managerScript = gameManager.GetComponent<GameManager>();
		
		sprite = GetComponent<PackedSprite>();
		myTransform = transform;
		doExplode = false;
		doKill = false;		
		
		playedSound = false;
		
		sprite.SetAnimCompleteDelegate(FinishedExploding);
		
		// Starts hidden; SetUp brings it back into play.
		gameObject.active = false;
	}


	public void SetUp( Vector3 position ) 
	{
		gameObject.active = true;
		
		myTransform.position = position;
		
		countDown = 0.3f;
		
		managerScript.ChangeBloodLevel(-30f);	
		
		gameObject.active = true;	
		
		playedSound = false;
		
		sprite.StopAnim();
	}
	
	public void PrivateUpdate() 
	{
		if(doExplode)
		{
			sprite.DoAnim(0);
			
			countDown -= Time.deltaTime;
			
			if(countDown <= 0)
			{
				if(!playedSound)
				{
					playedSound = true;	
					
					explosionSound.Play();
				}
				
				doKill = true;
			}
		}
	}
	
	
	void OnTriggerStay(Collider other)
	{
		// The !doExplode guards arm the bomb only once, so a doggy gets HitByGnome only on the
		// first frame it touches.
		if(other.tag == "Zombie" && !doExplode) {
			doExplode = true;		
		}
		
		if(other.tag == "TransformedDoggy" && !doExplode) {
			doExplode = true;
			
			DoggyController doggyScript = other.GetComponent<DoggyController>();
			
			doggyScript.HitByGnome();
		}
		
		if(other.tag == "Granny" && !doExplode) {
			doExplode = true;		
		}
		
		// Killing waits for the fuse to run out and uses weapon code 2.
		if(doKill)
		{
			if(other.tag == "Zombie") {
				ZombieController zScript = other.GetComponent<ZombieController>();
				
				zScript.KillZombie(2, false);
			}
			else if( other.tag == "Granny" ) 
			{
				GrannyController zScript = other.GetComponent<GrannyController>();
				
				zScript.KillZombie(2, false);
			}	
		}
	}

	private void FinishedExploding(SpriteBase sprt)
	{
		doExplode = false;
		doKill = false;
		playedSound = false;
		
		gameObject.active = false;
		
		sprite.StopAnim();
	}

	public void Reset()
	{
		// Parks the bomb off screen without clearing its explosion flags.
		gameObject.transform.position = (new Vector3(-1000f, 0f, 0f));
		gameObject.active = false;
	}
	#endregion
}
