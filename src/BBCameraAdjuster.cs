//
//  BBCameraAdjuster -- positions and scales camera based on device orientation
//

using UnityEngine;

/// <summary>
/// Sets the main camera's orthographic size so the screen width spans baseHeight world units, then
/// applies an orientation offset.
/// </summary>
public class BBCameraAdjuster : MonoBehaviour {
	
	public Vector2 portraitCameraOffset = Vector2.zero;
	public Vector2 landscapeCameraOffset = Vector2.zero;
	public Vector2 landscapeWideOffset = Vector2.zero;
	public float wideAspectCutoff = 1.65f;
	public float baseHeight = 1024;

	private void Start(){
		// iPad, etc. has an aspect ratio of 4/3, or 1.33 (Landscape)
		// iPhone, has an aspect ratio of 1.5 (Landscape), 16/9, or 1.78 (Landscape wide)

		if(Screen.width>Screen.height){
			//landscape
			float adjustedHeight=(baseHeight/Screen.width)*Screen.height;
			Camera.mainCamera.orthographicSize=adjustedHeight/2f;
			
			print("aspect: "+(float)Screen.width/Screen.height);

			if(((float)Screen.width/Screen.height>wideAspectCutoff)){
				//widescreen
				this.transform.Translate(landscapeWideOffset);
			}else{
				this.transform.Translate(landscapeCameraOffset);
			}
		}else{
			//portrait
			Camera.mainCamera.orthographicSize=baseHeight/2f;
			this.transform.Translate(portraitCameraOffset);
		}
	}

	private void Update(){
	}
}
