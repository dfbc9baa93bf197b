/*
 * On DestroyWord, makes the word fully opaque again, moves it to x -1000 and returns it through
 * the game manager's DeactivateSiikCombo.
 */
using UnityEngine;

public class SiikDadController : ComboWordController 
{
	#region MemberFunctions
	public override void DestroyWord()
	{	
		currentColour.a = 1f;
		transform.position = new Vector3(-1000f, 0f, 0f);
		
		GameObject gameManagerObject = GameObject.Find("GameManager");
		GameManager gameManager = gameManagerObject.GetComponent<GameManager>();
		
		gameManager.DeactivateSiikCombo(this);
	}
	#endregion
}
