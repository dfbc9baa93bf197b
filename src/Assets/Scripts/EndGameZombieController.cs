/*
 * Moves a sprite up from a fixed rest position at 900 units a second each time PrivateUpdate is
 * called, until its local y reaches -200. It plays one of two animations chosen by how the game
 * ended, and Reset puts it back and stops the animation.
 */
using UnityEngine;

public class EndGameZombieController : MonoBehaviour {

	Vector3 restPos;
	float shownHeight;
	float riseSpeed;
	
	PackedSprite sprite;

	void Start()
	{
		restPos = new Vector3(-136.9973f, -631.0509f, 3);
		shownHeight = -200;
		riseSpeed = 900;
		sprite = GetComponent<PackedSprite>();
	}

	// Time up or overrun, each with its own animation
	public void SetEndCondition(bool timeUp)
	{
		if(timeUp)
		{
			sprite.DoAnim(0);
		}
		else
		{
			sprite.DoAnim(1);
		}
	}

	// Rise up into view
	public void PrivateUpdate()
	{
		if(transform.localPosition.y < shownHeight)
		{
			transform.Translate(Vector3.up * riseSpeed * Time.deltaTime);
			// Clamps the last step's overshoot so it stops exactly at shownHeight.
			if(transform.localPosition.y > shownHeight)
			{
				transform.localPosition = new Vector3(transform.localPosition.x, shownHeight, transform.localPosition.z);
			}
		}
	}

	public void Reset()
	{
		transform.localPosition = restPos;
		sprite.StopAnim();
	}
}
