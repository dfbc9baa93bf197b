using UnityEngine;

public class ComboWordController : MonoBehaviour 
{
	#region MemberVariables
	
	protected Color currentColour = new Color(1f, 1f, 1f, 1f);
	
	// Seconds the word takes to fade out
	private float fadeTime = 1f;
	
	#endregion
	
	#region UnityFunctions
	void Start() 
	{
		// A word made when its pool is empty shows where it was made
		GetComponent<PackedSprite>().SetColor(currentColour);
	}
	#endregion
	
	#region MemberFunctions
	public void SetPosition(Vector3 pos)
	{
		gameObject.active = true;
		transform.position = pos;
		
		currentColour.a = 1f;
		GetComponent<PackedSprite>().SetColor(currentColour);
	}
	
	public void PrivateUpdate()
	{
		currentColour.a -= Time.deltaTime / fadeTime;
		GetComponent<PackedSprite>().SetColor(currentColour);
		
		if(currentColour.a <= 0f)	DestroyWord();
	}
	
	public virtual void DestroyWord()
	{
		currentColour.a = 1f;
		gameObject.active = false;
	}
	#endregion
}
