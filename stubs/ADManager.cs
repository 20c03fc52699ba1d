// Stand-in for the ad service: a rewarded video is "shown" and watched to its end at once, so the
// reward callback runs. No ad is shown, and no failure is passed on.
using System;
using UnityEngine;

public class ADManager {
	public static ADManager _instance = new ADManager ();

	public void showVideo(Action onRewarded, Action onFailed)
	{
		Debug.Log ("Rewarded video shown");
		onRewarded ();
	}
}
