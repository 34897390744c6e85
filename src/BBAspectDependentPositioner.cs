//
//  BBAspectDependentPositioner -- positions artwork based on the orientation
//

using UnityEngine;

/// <summary>
/// Moves the object once at start by an offset picked by orientation and aspect ratio, then asks
/// child text to refresh.
/// </summary>
public class BBAspectDependentPositioner : MonoBehaviour {
	
	public Vector2 portraitOffset = Vector2.zero;
	public Vector2 landscapeOffset = Vector2.zero;
	public Vector2 landscapeWideOffset = Vector2.zero;
	public float wideAspectCutoff = 1.65f;

	private void Start(){
		// iPad, etc. has an aspect ratio of 4/3, or 1.33 (Landscape)
		// iPhone, has an aspect ratio of 1.5 (Landscape), 16/9, or 1.78 (Landscape wide)

		if(Screen.width>Screen.height){
			//landscape
			if(((float)Screen.width/Screen.height>wideAspectCutoff)){
				//widescreen
				this.transform.Translate(landscapeWideOffset);
			}else{
				// The offsets are added to the current position, so a second call would shift the
				// object again.
				this.transform.Translate(landscapeOffset);
			}
		}else{
			//portrait
			this.transform.Translate(portraitOffset);
		}
		
		// send a message to update the text draw area, so that the text knows that it is on the wrong aspect
		gameObject.BroadcastMessage("updateMe",SendMessageOptions.DontRequireReceiver);
	}
}
