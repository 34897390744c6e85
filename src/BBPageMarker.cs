//
//  BBPageMarker -- pagination indicator element
//

using UnityEngine;

public class BBPageMarker : MonoBehaviour {
	
	public Color activeColor=Color.white;
	public Color inactiveColor=Color.grey;
	public float inactiveScaleFactor=0.7f;
	/// <summary>
	/// Captured in Awake so repeated setIsMarker calls scale from the same base instead of
	/// compounding.
	/// </summary>
	private Vector3 originalScale;
	
	private void Awake(){
		originalScale=transform.localScale;
	}
	
	/// <summary>
	/// Inactive markers shrink to originalScale times inactiveScaleFactor, 0.7 by default.
	/// </summary>
	public void setIsMarker(bool isMarker){
		if(isMarker){
			renderer.material.color=activeColor;
			transform.localScale=originalScale;
		}else{
			renderer.material.color=inactiveColor;
			transform.localScale=originalScale*inactiveScaleFactor;
		}
	}
}
