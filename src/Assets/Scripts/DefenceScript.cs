/*
 * Shakes an object sideways about the local position it had at Start for 0.3 seconds each time
 * StartShake is called, then sets it back exactly there.
 */
using UnityEngine;

public class DefenceScript : MonoBehaviour {

	Vector3 startPos;
	
	float shakeTime;
	float currentShakeTime;
	float shakeAmount;

	void Start()
	{
		startPos = transform.localPosition;
		shakeTime = 0.3f;
		currentShakeTime = 0;
		shakeAmount = 6;
	}

	void Update()
	{
		if(currentShakeTime > 0)
		{
			currentShakeTime -= Time.deltaTime;
			
			// Wobble about its place, then settle back
			if(currentShakeTime > 0)
			{
				// Sin of the time left times 60 swings the offset between -6 and +6 units as the
				// timer counts down.
				transform.localPosition = startPos + Vector3.right * shakeAmount * Mathf.Sin(currentShakeTime * 60f);
			}
			else
			{
				transform.localPosition = startPos;
			}
		}
	}

	// Hit by a zombie
	public void StartShake()
	{
		currentShakeTime = shakeTime;
	}
}
