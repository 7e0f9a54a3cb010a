/*
 * Plays the intro movie full screen, scaled to fill and cancelable by input, then loads the
 * LoadingScreen scene.
 */
using UnityEngine;

public class PlayLogo : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Handheld.PlayFullScreenMovie("dorvevik_intro_comp_android.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
		GoToLoading ();
	}
	void GoToLoading(){
		Application.LoadLevel ("LoadingScreen");
	}
}
