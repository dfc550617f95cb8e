using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI; // Required when Using UI elements.

public class UIFader : MonoBehaviour {

	// public enums
	public enum FADE { FadeIn, FadeOut};


	// this is the image you want to fade, connect in inspector
	public Image img;

	public void Fade(FADE fadeDir, float fadeDuration, float StartDelay) {

		// Only do it on an image
		if (img != null)
		{
			if (fadeDir == FADE.FadeIn)
			{
				StartCoroutine(FadeCoroutine(0, 1, fadeDuration, StartDelay, false));
			}

			if (fadeDir == FADE.FadeOut)
			{
				StartCoroutine(FadeCoroutine(1, 0, fadeDuration, StartDelay, true));
			}
		}
	}

		/// <summary>
		/// Fades img's alpha from From to To over Duration seconds after StartDelay, keeping its
		/// RGB. The image is enabled first so a fade-in is visible.
		/// </summary>
		private IEnumerator FadeCoroutine(float From, float To, float Duration, float StartDelay, bool DisableOnFinish)
	{
		yield return new WaitForSeconds(StartDelay); // wait for StartDelay seconds

		// save the current color
		Color c = img.color;
		float t = 0;
		img.enabled = true;
		img.color = new Color(c.r, c.g, c.b, From);

		// t climbs in steps of deltaTime / Duration, about 60 frames for 1 s at 60 FPS. The last
		// lerp stops short of To, so the alpha is set again after the loop.
		while(t < 1)
		{
			float a = Mathf.Lerp(From, To, t);
			
			img.color = new Color(c.r, c.g, c.b, a);
			
			t += Time.deltaTime / Duration;

			yield return 0; // go to the next frame
		}

		// make sure it is to alpha
		img.color = new Color(c.r, c.g, c.b, To);

		img.enabled = !DisableOnFinish;

	}


}
