/*
 * Kills any zombie or granny entering the blast, passing 9, without an already-killed check.
 */
using UnityEngine;

public class CarpetBombPhysics : MonoBehaviour {

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Zombie")
		{
			other.GetComponent<ZombieController>().KillZombie(9, false);
		}
		else if (other.tag == "Granny")
		{
			other.GetComponent<GrannyController>().KillZombie(9, false);
		}
	}
}
