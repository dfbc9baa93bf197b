/*
 * Handles one pooled carpet-bomb explosion. SetPosition places it, plays Explode, and enables the
 * damage object and the sound. When the animation completes, it returns to the trail's pool and
 * disables the damage object.
 */
using UnityEngine;

public class CarpetBomb : MonoBehaviour {

	public GameObject bombPhysics;
	public AudioSource bombSound;
	
	public void SetPosition(Vector3 a_pos)
	{
		// set up the object
		PackedSprite sprite = GetComponent<PackedSprite>();
		
		sprite.SetAnimCompleteDelegate(new SpriteBase.AnimCompleteDelegate(AnimComplete));
		
		transform.position = a_pos;

		sprite.PlayAnim("Explode");
		
		bombPhysics.active = true;

		bombSound.Play();
	}

	void AnimComplete(SpriteBase sprt)
	{
		//move the bomb back to the trail manager
		GameObject.Find("Trail").GetComponent<TrailController>().DeactivateCarpetBomb(this);
		
		bombPhysics.active = false;
	}
	
}
