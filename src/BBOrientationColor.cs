//
//  BBOrientationColor -- apply color to display based on orientation
//

using UnityEngine;

/// <summary>
/// Picks a configured colour by orientation and applies it to the text font's material and to the
/// renderer's material.
/// </summary>
public class BBOrientationColor : MonoBehaviour {
	public string landscapeColorKey="quickstatsTextColorLandscape";
	public string portraitColorKey="quickstatsTextColorPortrait";
	
	private void Start(){
		string colorValue=landscapeColorKey;
		if(Screen.width<Screen.height){
			colorValue=portraitColorKey;
		}
		
		Color color=BBConfigManager.instance.colorForKey(colorValue);
		
		// try and get the tecture
		TextMesh mesh=(TextMesh)GetComponent(typeof(TextMesh));
		// Setting the font material colour changes it for every TextMesh that shares that font.
		if(mesh!=null) mesh.font.material.color=color;
		
		// try and get the render
		renderer.material.color=color;
	}
}
