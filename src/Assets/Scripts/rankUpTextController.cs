using UnityEngine;

public class rankUpTextController : MonoBehaviour
{
	float counter;
	float currentCounter;

	SpriteText sprite;

	// Initialisation
	void Start ()
	{
		// Visibility toggles every 0.5 s, so one full blink takes 1 s.
		counter = currentCounter = 0.5f;
		sprite = GetComponent<SpriteText>();
	}
	
	// Blinking text routine - Checks if the sprite is hidden, then turns it visible, and vice versa.
	public void PrivateUpdate ()
	{
		currentCounter -= Time.deltaTime;
		if(currentCounter <= 0)
		{
			currentCounter = counter;
			if(sprite.IsHidden())
			{
				sprite.Hide(false);
			}
			else
			{
				sprite.Hide(true);
			}
		}
	}
	
	// Called when a celebration is activated
	public void Activate()
	{
		// Starts visible, with a full half-second before the first toggle.
		sprite.Hide(false);
		currentCounter = counter;
	}
}
