//
//  BBGUIEdger -- repositions GUI screen elements based on screen edges
//

using UnityEngine;

/// <summary>
/// Places the object at the chosen screen edges in world units, measured from the parent's origin,
/// then adds offset.
/// </summary>
public class BBGUIEdger : MonoBehaviour {
	
	public bool leftEdge;
	public bool rightEdge;
	public bool topEdge;
	public bool bottomEdge;

	public bool centerRightColumn;
	public bool centerLeftColumn;
	
	public bool hideInPortrait;
	private bool portrait;
	
	protected Vector3 size;
	public Vector3 offset=Vector3.zero; // stub in case we need offsets

	private void Awake(){
		if(Screen.height>Screen.width){
			portrait=true;
		}
		
		if(portrait && hideInPortrait){
			gameObject.BroadcastMessage("hide",SendMessageOptions.DontRequireReceiver);
			// When hidden in portrait, the object is switched off, so this component does no
			// positioning.
			gameObject.active=false;
			return;
		}else{
			moveToEdge();
		}
	}
	
	// invoked from the outside
	public void moveToEdge(){
		Vector3 newPos=Vector3.zero;
		
		float height=Camera.mainCamera.orthographicSize;
		float pHeight=Screen.height; //288
		
		pHeight/=2;
		// World units per pixel. Multiplying it by half the screen width gives the distance from
		// the centre to a side edge.
		float pixelRatio=height/pHeight;
		
		//top/bottom
		if(topEdge){
			// The orthographic size is half the visible height, so this value reaches the top edge
			// exactly.
			newPos.y+=height;
		}

		if(bottomEdge){
			newPos.y-=height;
		}
		
		newPos.z=0f;

		//right/left
		float pWidth=Screen.width;
		pWidth/=2;
		pWidth*=pixelRatio; //how wide the screen is in world units
		
		if(leftEdge){
			newPos.x-=pWidth;
		}

		if(rightEdge){
			newPos.x+=pWidth;
		}
		
		// check for centering menu or icnons
		if(centerRightColumn && !portrait){
			newPos.x+=pWidth/2;
		}
		
		if(centerLeftColumn && !portrait){
			newPos.x-=pWidth/2;
		}
		
		newPos=newPos+offset;
		
		transform.localPosition=newPos;
		
		// send a message to update the text draw area, so that the text knows that it is on the wrong aspect
		gameObject.BroadcastMessage("updateMe",SendMessageOptions.DontRequireReceiver);
	}
}
