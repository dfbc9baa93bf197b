/*
 * Trigger that kills zombies and grannies touching the beam, passing 8 to KillZombie and skipping
 * targets already killed. Grannies are also checked on every stay frame, but zombies only on
 * entry.
 */
using UnityEngine;

public class BeamController : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Zombie")
		{
			if(other.gameObject.GetComponent<ZombieController>().IsKilled() == false)
			{
				other.gameObject.GetComponent<ZombieController>().KillZombie(8, false);
			}
		}
		else if (other.tag == "Granny")
		{
			if(other.gameObject.GetComponent<GrannyController>().IsKilled() == false)
			{
				other.gameObject.GetComponent<GrannyController>().KillZombie(8, false);
			}
		}
	}
	
	
	void OnTriggerStay(Collider other)
	{
		if (other.tag == "Granny")
		{
			if (other.gameObject.GetComponent<GrannyController>().IsKilled() == false)
			{
				other.gameObject.GetComponent<GrannyController>().KillZombie(8, false);
			}
		}
	}
}
