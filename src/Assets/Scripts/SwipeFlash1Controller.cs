/*
 * Plays a one-shot sprite animation at a given position and angle. SetPosition shows it, the next
 * PrivateUpdate starts animation 0, and a later one hides the object once the animation ends;
 * DestroyFlash hides it at once and hands it to the Trail's TrailController.
 */
using UnityEngine;

public class SwipeFlash1Controller : MonoBehaviour 
{
	#region MemberVariables
	
	private bool isPlaying = false;
	
	#endregion
	
	#region UnityFunctions
	public void PrivateUpdate()
	{
		PackedSprite sprite = GetComponent<PackedSprite>();
		
		// Play the flash once, then put it away for the trail to take back
		if(!isPlaying)
		{
			isPlaying = true;
			sprite.PlayAnim(0);
		}
		else if(!sprite.IsAnimating())
		{
			isPlaying = false;
			gameObject.active = false;
		}
	}
	#endregion
	
	#region MemberFunctions
	public void SetPosition(Vector3 pos)
	{
		gameObject.active = true;
		transform.position = pos;
		isPlaying = false;
	}
	
	public void SetRotation(float degrees)
	{
		transform.localEulerAngles = new Vector3(0f, 0f, degrees);
	}
	
	// Face the flash towards a point
	public void SetRotation(Vector3 point)
	{
		Vector3 direction = point - transform.position;
		
		// Atan2 measures the angle from the x axis; a point offset by (1, 1) from the flash gives
		// 45 degrees.
		SetRotation(Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
	}
	
	public void DestroyFlash()
	{
		isPlaying = false;
		gameObject.active = false;
		
		GameObject.Find("Trail").GetComponent<TrailController>().DeactivateFlashOne(this);
	}
	#endregion
}
