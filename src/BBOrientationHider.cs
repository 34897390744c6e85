//
//  BBOrientationHider -- Hides an object based on aspect ratio or orientation
//

using UnityEngine;

public class BBOrientationHider : MonoBehaviour {
	
	public bool hideInPortrait;
	public bool hideInLandscape;
	/// <summary>
	/// Bounds on width divided by height. The defaults of -100 and 100 never hide any real screen.
	/// </summary>
	public float aspectMin=-100;
	public float aspectMax=100;
	
	/// <summary>
	/// Each check broadcasts hide on its own, so an object may receive hide more than once. Nothing
	/// here ever unhides it.
	/// </summary>
	private void Start(){
		if(Screen.width>Screen.height){
			// landscape
			if(hideInLandscape){
				gameObject.BroadcastMessage("hide");
			}
		}else{
			// portrait
			if(hideInPortrait){
				gameObject.BroadcastMessage("hide");
			}
		}
		
		// A square screen counts as portrait for the orientation checks above.
		float ratio=(float)Screen.width/Screen.height;
		
		if(ratio<aspectMin) gameObject.BroadcastMessage("hide");
		if(ratio>aspectMax) gameObject.BroadcastMessage("hide");
	}
}
