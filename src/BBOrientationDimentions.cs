//
//  BBOrientationDimentions -- Changes the dimentions of the element based on which orientation it is shown in
//

using UnityEngine;

/// <summary>
/// In portrait or on a square screen, the scale is replaced by portraitScale; landscape keeps the
/// scale from the scene.
/// </summary>
public class BBOrientationDimentions : MonoBehaviour {
	public Vector3 portraitScale;
	
	private void Start(){
		// if we are in landscape, just stay the default size
		if(Screen.width>Screen.height) return;
		
		transform.localScale=portraitScale;
	}

}
