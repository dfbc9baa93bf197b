using UnityEngine;

//=======================================
// Turret Explosion Controller
// Damages all zombies it comes into contact with
//=======================================
public class TurretExplosionController : MonoBehaviour
{
	// Find out if the explosion collider hits a zombie
 	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Zombie")
		{
			// Only Zombie-tagged objects are hit, with no IsKilled check first.
			other.GetComponent<ZombieController>().KillZombie(6, false);
		}
	}
}
