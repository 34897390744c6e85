//
//  BBMultiRezSizer -- Makes elements match the background art sizes
//

using UnityEngine;

/// <summary>
/// Stretches the object's x scale to match the screen width in world units; portrait doubles it and
/// shifts the object left.
/// </summary>
public class BBMultiRezSizer : MonoBehaviour {
	
	private void Awake(){
		if(Screen.height>Screen.width){
			adjustForPortrait();
		}else{
			adjustForLandscape();
		}
	}
	
	private void adjustForLandscape(){
		float height=Camera.mainCamera.orthographicSize;
		
		float pHeight=Screen.height; //288
		pHeight/=2;
		float pixelRatio=height/pHeight;
		
		float pWidth=Screen.width;
		// Since pHeight was halved, this value is the full screen width in world units.
		pWidth*=pixelRatio; //how wide the screen is in world units

		Vector3 scale = transform.localScale;
			scale.x=pWidth*1.0f;
		transform.localScale=scale;
	}
	
	private void adjustForPortrait(){
		float height=Camera.mainCamera.orthographicSize;
		
		float pHeight=Screen.height;
		pHeight/=2;
		float pixelRatio=height/pHeight;
		
		float pWidth=Screen.width;
		pWidth*=pixelRatio; //how wide the screen is in world units

		Vector3 scale = transform.localScale;
			scale.x=pWidth*2.0f;
		transform.localScale=scale;
		
		// offset to correct for fit-to-screen aspect ratio hack
		Vector3 pos=transform.localPosition;
		// Compensates for the doubled width by moving left by half the screen width.
		pos.x-=pWidth/2;
		transform.localPosition=pos;
	}
}
