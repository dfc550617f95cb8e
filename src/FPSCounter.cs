/*
 * Shows the frame rate on the attached Text: a coroutine started in Start loops forever, counts
 * the frames in each frequency-second wait and writes the rounded rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class FPSCounter : MonoBehaviour
{
	private Text text;

	public float frequency = 0.5f;

	public int FramesPerSec { get; protected set; }

	void Start()
	{
		text = GetComponent<Text>();
		StartCoroutine(FPS());
	}

	private IEnumerator FPS()
	{
		for (;;)
		{
			// Capture frame-per-second
			int lastFrameCount = Time.frameCount;
			float lastTime = Time.realtimeSinceStartup;
			yield return new WaitForSeconds(frequency);
			// The measured real elapsed time is used as the divisor, so 30 frames over 0.5 s gives
			// 60.
			float timeSpan = Time.realtimeSinceStartup - lastTime;
			int frameCount = Time.frameCount - lastFrameCount;

			// Display it
			FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
			text.text = "FPS:" + FramesPerSec.ToString();
		}
	}
}
