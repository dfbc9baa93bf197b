using UnityEngine;

public class SplatterController : MonoBehaviour 
{
	#region MemberVariables
	
	private Color currentColour = new Color(1f, 1f, 1f, 1f);
	
	// Seconds the splat takes to fade out
	private float fadeTime = 2f;
	
	private bool isPlaced = false;
	
	#endregion
	
	#region UnityFunctions
	void Start() 
	{
		// Pooled splats wait inactive until they are placed
		if(!isPlaced)	gameObject.active = false;
	}
	
	public void PrivateUpdate()
	{
		currentColour.a -= Time.deltaTime / fadeTime;
		GetComponent<PackedSprite>().SetColor(currentColour);
		
		// The trail puts inactive splats back in its pool
		if(currentColour.a <= 0f)	DestroySplatter();
	}
	#endregion
	
	#region MemberFunctions
	public void SetPosition(Vector3 pos)
	{
		isPlaced = true;
		gameObject.active = true;
		transform.position = pos;
		
		currentColour.a = 1f;
		GetComponent<PackedSprite>().SetColor(currentColour);
	}
	
	public void SetRotation(float degrees)
	{
		transform.localEulerAngles = new Vector3(0f, 0f, degrees);
	}
	
	public void DestroySplatter()
	{
		gameObject.active = false;
	}
	#endregion
}
