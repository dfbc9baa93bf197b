/*
 * Floats a spinning graveyard background piece across the screen. Init picks random start and end
 * points within the inspector ranges, a randomised speed and spin, and on a coin flip swaps the
 * two points so the piece travels the other way. PrivateUpdate then moves it toward the end point
 * each frame and deactivates it once it leaves the screen on its travel side or below.
 */
using UnityEngine;

public class GraveyardParalaxScript : MonoBehaviour 
{
	#region Member Variables
	
	private Vector3 endPos;
	
	public float minStartX; 		public float maxStartX;
	public float minStartY;			public float maxStartY;
	
	public float minEndX;			public float maxEndX;
	public float minEndY;			public float maxEndY;
	
	public float moveSpeed;
	public float rotateSpeed;
	private float currentMoveSpeed;
	private float currentRotateSpeed;
	
	private bool isGoingLeft;
	
	#endregion
	
	#region UnityFunctions
	void Start() 
	{
		gameObject.active = true;

		Init();
	}

	public void PrivateUpdate() 
	{
		// The direction is recomputed every frame, so the piece keeps steering at endPos.
		Vector3 moveDir = endPos - transform.position;
		moveDir.Normalize();
		
		transform.Rotate(Vector3.forward, currentRotateSpeed * Time.deltaTime);
		
		transform.Translate( moveDir * currentMoveSpeed * Time.deltaTime, Space.World);	

		if(IsOffScreen())	Stop();
	}

	public void Init()
	{
		Vector3 startPos = RandomStartPos(minStartX, maxStartX, minStartY, maxStartY);
		
		endPos = RandomEndPos(minEndX, maxEndX, minEndY, maxEndY);
		
		gameObject.active = true;
		
		currentMoveSpeed = RandomiseMoveSpeed();
		currentRotateSpeed = RandomiseRotateSpeed();
		
		// Random.Range with ints excludes the upper bound, giving 0 or 1.
		int randDirection = Random.Range(0, 2);
		
		if(randDirection == 0)
		{
			isGoingLeft = true;
			
			Vector3 temp = startPos;
			startPos = endPos;
			endPos = temp;
		}
		else
		{
			isGoingLeft = false;
			
		}
		
		transform.position = startPos;
	}
	

	private Vector3 RandomStartPos(float minX, float maxX, float minY, float maxY)
	{
		float startX = Random.Range(minX, maxX);
		float startY = Random.Range(minY, maxY);
		float startZ = -400;	
		
		return(new Vector3(startX, startY, startZ));
	}
	
	private Vector3 RandomEndPos(float minX, float maxX, float minY, float maxY)
	{	
		float endX = Random.Range(minX, maxX);
		float endY = Random.Range(minY, maxY);
		float endZ = -400;	
		
		return(new Vector3(endX, endY, endZ));
		
	}
	
	private void Stop()
	{
		gameObject.active = false;
	}
	
	/// <summary>
	/// A moveSpeed of 200 yields 150 to 250.
	/// </summary>
	private float RandomiseMoveSpeed()
	{
		return(moveSpeed + Random.Range(-50f, 50f));
	}
	
	private float RandomiseRotateSpeed()
	{
		float ret;
		int randomiser = Random.Range(0,2);
		
		if(randomiser == 0)
		{
			ret = rotateSpeed + Random.Range(-100f, 100f);
		}
		else
		{
			ret = rotateSpeed + Random.Range(-100f, 100f) * -1;
		}
		
		return(ret);
	}
	
	private bool IsOffScreen()
	{
		if(isGoingLeft)
		{
			// Half the screen size uses integer division, so a 960-wide screen gives a left limit
			// of x -480. Either direction also exits below -height/2.
			if(transform.position.x < (Screen.width) / 2 * -1 || transform.position.y < (Screen.height) / 2 * -1)
			{
				return true; 
			}
		}
		else
		{
			if(transform.position.x > (Screen.width) / 2 || transform.position.y < (Screen.height) / 2 * -1)
			{
				return true;
			}
		}
		
		return false;
	}
	
	#endregion 
}
