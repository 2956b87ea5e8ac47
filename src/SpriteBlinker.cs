/*
 * Fades a UI2DSprite's alpha from its starting value down to 0 and back while started, each half
 * taking blinkDuration seconds. In static mode, Update starts the blinking once blinkTimer reaches
 * startDelay and stops it at startDelay plus blinkDuration. With loop set, StopBlink leaves
 * endPlay false and resets the timer, so static mode restarts the blink on the next frame.
 */
using UnityEngine;

public class SpriteBlinker : MonoBehaviour 
{
	public UI2DSprite effectSprite;

	public float startDelay = 1f;
	public float blinkDuration = 3f;

	public bool isStatic;
	public bool loop;
	public SpriteBlinkerEndAction endAction;
		
	bool isForwardPlay = true;
	bool isStarted = false;
	bool endPlay = false;
	
	float blinkTimer;
	float startAlpha;
	
	void Start()
	{
		effectSprite = GetComponent<UI2DSprite>();
		startAlpha = effectSprite.alpha;
		// With a start delay, the sprite is hidden until StartBlink enables it.
		if (startDelay != 0)
		{
			effectSprite.enabled = false;
		}
	}

	void Update()
	{
		// In static mode, blinking starts once blinkTimer reaches startDelay and stops at
		// startDelay plus blinkDuration.
		// The start delay is counted here, the blinking in Blink.
		if (isStatic)
		{
			if (blinkTimer >= startDelay)
			{
				if (!isStarted && !endPlay)
				{
					StartBlink();
				}
			}
			else
			{
				blinkTimer += Time.deltaTime;
			}
			
			if (isStarted)
			{
				if (blinkTimer >= (blinkDuration + startDelay))
				{
					StopBlink();
				}
			}
		}

		if (isStarted)
		{
			Blink();
		}
		
	}
	
	public void StartBlink()
	{
		isStarted = true;
		endPlay = false;
		effectSprite.enabled = true;
	}
	
	public void StopBlink()
	{
		isStarted = false;
		// Resetting the timer to startDelay rather than 0 makes the static start condition hold at
		// once for a looping blinker.
		blinkTimer = startDelay;
		if (!loop)
		{
			endPlay = true;
		}

		if (endAction == SpriteBlinkerEndAction.SpriteOff)
		{
			effectSprite.enabled = false;
		}
	}


	void Blink()
	{
		if (!endPlay)
		{
			blinkTimer += Time.deltaTime;
		}

		if (effectSprite.alpha <= startAlpha && isForwardPlay)
		{
			// With startAlpha 1 and blinkDuration 3, alpha drops by about 0.33 per second and
			// reaches 0 after 3 seconds.
			effectSprite.alpha -= Time.deltaTime / blinkDuration;
			if (effectSprite.alpha <= 0)
			{
				effectSprite.alpha = 0;
				isForwardPlay = false;
			}
		}
		else if (effectSprite.alpha >= 0 && !isForwardPlay)
		{						
			effectSprite.alpha += Time.deltaTime / blinkDuration;
			if (effectSprite.alpha >= startAlpha)
			{
				effectSprite.alpha = startAlpha;
				isForwardPlay = true;
			}
		}

		
		// The same end time is checked here, so a blinker started outside static mode also stops
		// once the timer passes startDelay plus blinkDuration.
		if (isStarted)
		{
			if (blinkTimer >= (blinkDuration + startDelay))
			{
				StopBlink();
			}
		}
	}

}//END

public enum SpriteBlinkerEndAction
{
	None,
	SpriteOff
}
