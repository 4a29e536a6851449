using UnityEngine;
using UnityEngine.UI;

public class CandleAnimation : MonoBehaviour

{

	public Sprite[] CandleSprites; 	
	int spritesIdle = 0;
	float delay = 0;

	void Animation()
	{
		delay += Time.deltaTime;
		if (delay > 0.05f) 
		{
			GetComponent<Image>().sprite = CandleSprites[spritesIdle];
			spritesIdle ++;
			if (spritesIdle > CandleSprites.Length -1) {
				spritesIdle = 0;
			}
			delay = 0;
		}
	}
	void FixedUpdate () 
	{
		Animation();
	}
	
}
