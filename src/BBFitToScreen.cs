/*
 * Scales the object's local x and y by one shared factor so it fills the screen in world units and
 * keeps its proportions. It first tries to match the screen height and, if that would overflow the
 * width, matches the width instead.
 */
using UnityEngine;

public class BBFitToScreen : MonoBehaviour {
	float pixelHeight,pixelWidth,myWidth,myHeight;

	private void Start(){
		float camSize=Camera.mainCamera.orthographicSize;
		
		float pHeight=Screen.height; //288
		float halfHeight=pHeight/2;
		// World units per screen pixel. Example: orthographic size 384 on a 768-pixel-high screen
		// gives 0.5.
		float pixelRatio=camSize/halfHeight;
		
		float pWidth=Screen.width;
		pWidth*=pixelRatio; //how wide the screen is in world units
		
		pixelHeight=pHeight*pixelRatio;
		pixelWidth=pWidth;
		
		myWidth=transform.localScale.x;
		myHeight=transform.localScale.y;
		
		// If the width fit would also overflow the height, neither method changes the scale.
		if(resizeBasedOnHeight()) return;
		resizeBasedOnWidth();
	}
	
	public bool resizeBasedOnWidth(){
		float myWidthRatio=pixelWidth/myWidth;
		
		float newWidth=myWidth*myWidthRatio;
		float newHieght=myHeight*myWidthRatio;
		
		if(newHieght>pixelHeight){
			return false;
		}else{
			transform.localScale=new Vector3(newWidth,newHieght,transform.localScale.z);
		}
		
		return true;
	}
	
	public bool resizeBasedOnHeight(){
		float myHeightRatio=pixelHeight/myHeight;
		
		float newWidth=myWidth*myHeightRatio;
		float newHieght=myHeight*myHeightRatio;
		
		if(newWidth>pixelWidth){
			return false;
		}else{
			transform.localScale=new Vector3(newWidth,newHieght,transform.localScale.z);
		}
		
		return true;
	}
}
