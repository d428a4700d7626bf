/*
 * Fades an Image's alpha after a delay, either once or repeatedly. Awake starts a coroutine that
 * waits `delay` seconds and then lerps alpha from the image's current value to `endAlpha`. It
 * steps by `speed` times frame time until the percentage reaches 1, then either stops or loops. At
 * speed 2 the fade takes about half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeImage : MonoBehaviour 
{
	public float delay;
	public float speed;
	public float startAlpha;
	public float endAlpha;
	public float nextAlpha;
	public bool loop;
	
	Image image;
	// Use this for initialization
	void Awake () 
	{
		image = GetComponent<Image>();
		StartCoroutine(PlayAnimation());
	}
	IEnumerator PlayAnimation()
	{
		while(true)
		{	
			yield return new WaitForSeconds(delay);		
			float startAlpha = image.color.a;
			float percentage = 0.0f;
			while(percentage < 1.0f)
			{
				percentage += Time.deltaTime * speed;
				// RGB is forced to white on every step, so any tint set on the Image is
				// overwritten during the fade.
				image.color = new Color(1,1,1,Mathf.Lerp(startAlpha,endAlpha,percentage));			
				yield return new WaitForEndOfFrame();
			}
			if(!loop)
				break;
		}

		yield return new WaitForEndOfFrame();
	}
}
