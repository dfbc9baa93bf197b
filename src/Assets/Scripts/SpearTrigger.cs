using UnityEngine;

public class SpearTrigger : MonoBehaviour {

	public SpearScript spear;

	// The blade hit the trap
	public void Trigger()
	{
		spear.Fire();
	}
}
