//
//  BBPageMarkerController -- pagination element container
//

using UnityEngine;
using System.Collections.Generic;

public class BBPageMarkerController : MonoBehaviour {
	public GameObject markerPrefab;
	public int pageCount=5;
	/// <summary>
	/// One-based. The marker at list index markerIndex-1 is highlighted, and 0 or any value above
	/// pageCount highlights none.
	/// </summary>
	public int markerIndex=4;
	public float markerSpacing=20;
	/// <summary>
	/// Grows to pageCount but never shrinks. Surplus markers are deactivated rather than destroyed.
	/// </summary>
	private List<BBPageMarker> markers=new List<BBPageMarker>();
	
	private void Start(){
		updateMarker();
	}
	
	/// <summary>
	/// Editor-only guide: a 500 by 12 box at this object's position.
	/// </summary>
	private void OnDrawGizmos(){
		Gizmos.color = new Color(0.9f,0.7f,0f, 0.25f);
  		Gizmos.DrawCube (transform.position, new Vector3 (500f, 12f, 1f));
  		
  		Gizmos.color = new Color (1f, 0f, 1f, 0.25f);
  		Gizmos.DrawWireCube (transform.position, new Vector3 (500f, 12f, 1f));
	}
	
	public void updateMarker(){
		
		//do we need more markers?
		while(markers.Count<pageCount){
			GameObject newMarker=(GameObject)Instantiate(markerPrefab);
			newMarker.transform.parent=transform;
			
			BBPageMarker newMarkerScript=newMarker.GetComponent(typeof(BBPageMarker)) as BBPageMarker;
			markers.Add(newMarkerScript);
		}
		
		//position the markers
		Vector3 curPos=Vector3.zero;
		
		// When the row would be wider than Screen.width, the spacing is shrunk. Example: 5 pages,
		// spacing 20 and width 80 give (80-10)/4 = 17.5.
		float actualSpacing=markerSpacing;
		if(actualSpacing*pageCount>Screen.width){
			actualSpacing=(Screen.width-10f)/(pageCount-1);
			print("space "+actualSpacing+" "+actualSpacing*pageCount+" "+Screen.width);
		}
	
		// Starts left by half the row's span so the markers centre on this object. Example: 5
		// pages at spacing 20 run from x = -40 to 40.
		curPos.x-=actualSpacing*((pageCount-1)/2f);
		
		for(int i=0;i<pageCount;i++){
			markers[i].gameObject.active=true;
			
			markers[i].gameObject.transform.localPosition=curPos;
			curPos.x+=actualSpacing;
			
			if(i==(markerIndex-1)){
				markers[i].setIsMarker(true);
			}else{
				markers[i].setIsMarker(false);
			}
		}
		
		//turn off extra markers
		for(int i=pageCount;i<markers.Count;i++){
			markers[i].gameObject.active=false;
		}
	}
}
