/*
 * A trigger that deals weapon 11 damage to any zombie or granny that enters it, skipping any that
 * are already killed.
 */
using UnityEngine;

public class TrolleyExplosion : MonoBehaviour
{
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Zombie")
		{
			if(!other.gameObject.GetComponent<ZombieController>().IsKilled())
			{
				other.gameObject.GetComponent<ZombieController>().KillZombie(11, false);
			}
		}
		if(other.tag == "Granny")
		{
			if(!other.gameObject.GetComponent<GrannyController>().IsKilled())
			{
				other.gameObject.GetComponent<GrannyController>().KillZombie(11, false);
			}
		}
	}
}
