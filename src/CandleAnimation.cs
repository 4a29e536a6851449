/*
 * Loops the Image's sprite through CandleSprites, one frame per 0.05 seconds of accumulated
 * fixed-step time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CandleAnimation : MonoBehaviour

{

	public Sprite[] CandleSprites; 	
	int spriteIndex = 0;
	float delay = 0;

	void Animation()
	{
		delay += Time.deltaTime;
		if (delay > 0.05f) 
		{
			GetComponent<Image>().sprite = CandleSprites[spriteIndex];
			spriteIndex ++;
			// Wraps back to the first frame.
			if (spriteIndex > CandleSprites.Length -1) {
				spriteIndex = 0;
			}
			delay = 0;
		}
	}
	void FixedUpdate () 
	{
		Animation();
	}
	
}
