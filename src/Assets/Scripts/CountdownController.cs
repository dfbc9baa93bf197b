/*
 * Shows a 3, 2, 1 count on its own SpriteText and unpauses the GameManager when the count runs
 * out. StartCountdown resets and hides the count, Activate starts it, and Update counts only after
 * Activate. The count stops once it reaches zero, so it waits for the next StartCountdown.
 */
using UnityEngine;

public class CountdownController : MonoBehaviour {

	SpriteText countText;
	GameManager gameManager;
	
	float countTime;
	float currentTime;
	bool isCounting;

	void Start()
	{
		countText = GetComponent<SpriteText>();
		// The object is found by the exact name "GameManager", which the scene gives to the
		// manager's object.
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		countTime = 3;
		currentTime = countTime;
		countText.Hide(true);
	}

	// Count 3, 2, 1, then start the game
	void Update()
	{
		if(isCounting && currentTime > 0)
		{
			currentTime -= Time.deltaTime;
			if(currentTime > 0)
			{
				countText.Hide(false);
				// With 2.4 seconds left, (int)2.4 + 1 shows 3; with 0.5 left it shows 1.
				countText.Text = ((int)currentTime + 1).ToString();
			}
			else
			{
				countText.Hide(true);
				gameManager.UnpauseGame();
			}
		}
	}

	// Ready the count for the next start
	public void StartCountdown()
	{
		currentTime = countTime;
		isCounting = false;
		countText.Hide(true);
	}

	public void Activate()
	{
		isCounting = true;
	}
}
