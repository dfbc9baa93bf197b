/*
 * Blinking boss warning sign. Begin places it at the left or right edge at a given height and
 * starts a fade-in. The externally called PrivateUpdate then alternates fading in and fading out
 * every fadeTime. Stop moves the sign offscreen.
 */
using UnityEngine;

public class BossWarningScript : MonoBehaviour {

	Vector3 offscreenPos;
	Vector3 onscreenPosLeft;
	Vector3 onscreenPosRight;
	
	float fadeTime;
	float currentFadeTime;
	
	float pauseTime;
	float currentPauseTime;
	
	PackedSprite sprite;
	
	Color currentColour;
	bool doFadeIn;

	void Start()
	{
		offscreenPos = new Vector3(-1000, 0, 4);
		onscreenPosLeft = new Vector3(-367.451294f, 0, 4);
		onscreenPosRight = new Vector3(367.451294f, 0, 4);
		
		currentFadeTime = fadeTime = 0.6f;
		currentPauseTime = pauseTime = 0.2f;
		sprite = GetComponent<PackedSprite>();
		currentColour = new Color(1, 1, 1, 0);
		doFadeIn = false;
	}

	public void PrivateUpdate()
	{
		currentFadeTime -= Time.deltaTime;
		
		if(doFadeIn && currentFadeTime > 0)
		{
			// Alpha rises linearly as the timer runs down: with fadeTime 0.6 and 0.15 s left,
			// (0.6-0.15)/0.6 = 0.75.
			float newAlpha = (fadeTime - currentFadeTime)/fadeTime;
			currentColour.a = newAlpha;
			sprite.SetColor(currentColour);
		}
		else if(doFadeIn && currentFadeTime <= 0)
		{
			doFadeIn = false;
			currentFadeTime = fadeTime;
		}
		else if(!doFadeIn && currentFadeTime > 0)
		{
			float newAlpha = 1 - ((fadeTime - currentFadeTime)/fadeTime);
			currentColour.a = newAlpha;
			sprite.SetColor(currentColour);
		}
		else if(!doFadeIn && currentFadeTime <= 0)
		{
			doFadeIn = true;
			currentFadeTime = fadeTime;
		}
	}

	public void Stop()
	{
		transform.localPosition = offscreenPos;
	}

	public void Begin(float yPos, bool isLeft)
	{
		if(isLeft)
		{
			onscreenPosLeft.y = yPos;
			transform.localPosition = onscreenPosLeft;
			transform.localEulerAngles = new Vector3(0,0,0);
		}
		else
		{
			onscreenPosRight.y = yPos;
			transform.localPosition = onscreenPosRight;
			// The right-side sign is turned 180 degrees about y so it faces the other way.
			transform.localEulerAngles = new Vector3(0,180,0);
		}
		currentFadeTime = fadeTime;
		// Begin always restarts from fully transparent, fading in.
		currentColour.a = 0;
		currentPauseTime = pauseTime;
		doFadeIn = true;
	}
}
