/*
 * Plays the intro movie once per install, then instantiates the scene loader; later launches
 * instantiate the loader at once.
 */
using UnityEngine;

public class BBHandheldMoviePlayer : MonoBehaviour {

	public GameObject sceneLoader;
	public string moviePath = "orlandesIntroGood480.320.mp4";
	public bool horizontalIntro;

	public float movieDelay = 3.0f;
	
	
	// Use this for initialization
	void Start () {
		
		
		if(PlayerPrefs.GetInt("BBSkipIntro", 0) == 1) {
			Instantiate(sceneLoader);
			return;
		}
		// The flag is set before the delay, so leaving before the movie plays still skips it next
		// time.
		PlayerPrefs.SetInt("BBSkipIntro", 1);
		
		Invoke("doPlay", movieDelay);
	}
	
	private void doPlay() {
		if(horizontalIntro) {
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}
		
		Handheld.PlayFullScreenMovie(moviePath, Color.black, FullScreenMovieControlMode.CancelOnInput);

		if(horizontalIntro) {
			Screen.orientation = ScreenOrientation.Portrait;
		}
		
		Instantiate(sceneLoader);
		
	}
}
