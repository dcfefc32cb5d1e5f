/*
 * Plays one page's tutorial video inside a horizontal snapping scroll view. Each time the snap
 * helper settles, ScrollRectFixed starts playback if the current page equals tutorialIndex and
 * stops it if the page has moved away. isPlaying keeps repeated events from restarting playback.
 * Both play and stop begin after delay seconds, and the spinner stays visible until the player
 * reports that it is playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class StreamVideo : MonoBehaviour {

	[SerializeField]
	private int tutorialIndex;

	[SerializeField]
	private float delay = 0.5f;

	[SerializeField]
	private Image dotImage;

	[SerializeField]
	private Color activeDotColor;

	[SerializeField]
	private Color nonActiveDotColor;

	[SerializeField]
	private GameObject spinner;

	[SerializeField]
	private RawImage image;

	[SerializeField]
	private VideoPlayer videoPlayer;

	[SerializeField]
	private ScrollRectSnapHelperHorizontal snapHelper;

	private bool isPlaying = false;

	void OnEnable(){
		dotImage.color = nonActiveDotColor;
		snapHelper.OnPaletteFixed += ScrollRectFixed;
		// Checks at once, so a page already in view starts without waiting for the next snap.
		ScrollRectFixed ();
	}

	void OnDisable(){
		snapHelper.OnPaletteFixed -= ScrollRectFixed;
		isPlaying = false;
		spinner.SetActive (true);
		image.texture = null;
		dotImage.color = nonActiveDotColor;
	}

	void ScrollRectFixed(){
		if (tutorialIndex == snapHelper.CurrentScreenIndex && !isPlaying) {
			StartPlay ();
		}
		if (isPlaying && tutorialIndex != snapHelper.CurrentScreenIndex) {
			StopPlay ();
		}
	}

	public void StopPlay(){
		// Cancels a pending DoPlay, so a quick swipe away cannot start the video after it has been
		// stopped.
		StopAllCoroutines ();
		StartCoroutine (DoStop ());
		isPlaying = false;
		spinner.SetActive (true);
		image.texture = null;
		dotImage.color = nonActiveDotColor;
	}

	public void StartPlay(){
		// Cancels a pending DoStop, so returning quickly does not stop the new playback.
		StopAllCoroutines ();
		StartCoroutine (DoPlay ());
		isPlaying = true;
		dotImage.color = activeDotColor;
	}

	IEnumerator DoStop(){
		yield return new WaitForSeconds (delay);
		videoPlayer.Stop ();
	}

	IEnumerator DoPlay(){
		yield return new WaitForSeconds (delay);
		videoPlayer.Prepare ();
		while (!videoPlayer.isPrepared) {
			yield return null;
		}
		image.texture = videoPlayer.texture;
		videoPlayer.Play ();
		while (!videoPlayer.isPlaying) {
			yield return null;
		}
		spinner.SetActive (false);
	}

	IEnumerator Do (){
		yield return new WaitForSeconds (delay);
		videoPlayer.Prepare ();
		while (!videoPlayer.isPrepared) {
			yield return null;
		}
		image.texture = videoPlayer.texture;
		videoPlayer.Play ();
	}
}
