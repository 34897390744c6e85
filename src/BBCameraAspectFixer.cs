/*
 * Screens at or wider than 3:4 width-to-height are left alone; narrower ones get a larger
 * orthographic camera size.
 */
using UnityEngine;

public class BBCameraAspectFixer : MonoBehaviour {

	float adjustmentFactor = 0.8f;
	
	private void Start(){
		
		float screenRatio=(float)Screen.width/Screen.height;
		float baseRatio=3.0f/4.0f;
		
		if(screenRatio>=baseRatio) return;
		
		float diff=baseRatio-screenRatio;
		// Example: 9:16 gives ratio 0.5625, diff 0.1875 and factor 1.15, so size 441.6.
		float scaleFactor=1+(diff*adjustmentFactor);

		// adjust the camera
		camera.orthographicSize=384f*scaleFactor;
	}
}
