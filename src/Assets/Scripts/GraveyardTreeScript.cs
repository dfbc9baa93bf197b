/*
 * Moves an object back and forth between startPos and endPos at moveSpeed, turning round when it
 * comes within 2 units of its target (a squared distance under 4).
 */
using UnityEngine;

public class GraveyardTreeScript : MonoBehaviour 
{	
	public Vector3 startPos;
	public Vector3 endPos;
	public float moveSpeed;
	
	private float distSquared;
	
	private bool moveToStart;

	void Start()
	{
		moveToStart = false;
		// Kept squared because IsInPos compares it with sqrMagnitude.
		distSquared = 4;
		transform.position = startPos;
	}

	public void PrivateUpdate()
	{
		if(moveToStart)
		{
			Vector3 dir = startPos - transform.position;
			dir.Normalize();
			
			// Translate without a Space argument moves along the object's own axes.
			transform.Translate(dir * moveSpeed * Time.deltaTime);
			
			if(IsInPos(startPos)) moveToStart = false;
		}
		else
		{
			Vector3 dir = endPos - transform.position;
			dir.Normalize();
			
			transform.Translate(dir * moveSpeed * Time.deltaTime);	
			
			if(IsInPos(endPos)) moveToStart = true;	
		}
	}
	
	private bool IsInPos(Vector3 pos)
	{
		float tempDist = (pos - transform.position).sqrMagnitude;
		
		if(Mathf.Abs(tempDist) < distSquared)
		{
			return true;	
		}
		
		return false;
	}
}
