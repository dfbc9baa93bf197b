using UnityEngine;

public class SoulScript : MonoBehaviour 
{
	#region MemberVariables
	
	private Color currentColour = new Color(1f, 1f, 1f, 1f);
	
	// Seconds the soul takes to fade out, and how fast it rises
	private float fadeTime = 1f;
	private float riseSpeed = 120f;
	
	#endregion
	
	#region UnityFunctions
	public void PrivateUpdate()
	{
		transform.Translate(new Vector3(0f, riseSpeed * Time.deltaTime, 0f), Space.World);
		
		currentColour.a -= Time.deltaTime / fadeTime;
		GetComponent<PackedSprite>().SetColor(currentColour);
		
		// The trail moves it off screen and keeps it for the next kill
		if(currentColour.a <= 0f)
			GameObject.Find("Trail").GetComponent<TrailController>().DeactivateSoul(this);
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
	#endregion
}
