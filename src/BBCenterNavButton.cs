/*
 * Turns a full-width touch strip into page navigation. The first event of each touch records where
 * it started, and later events are compared against that point. A move of more than 40 pixels
 * counts as a swipe and posts one notification per touch. A release without a swipe posts flip
 * back, flip forward or toggle, depending on which part of the screen width it lands in.
 */
using UnityEngine;

public class BBCenterNavButton : BBTouchable {

	public string touchMessageUp = "doTouchUp";
	public string touchMessageDown = "doTouchDown";
	
	
	public bool playButtonSound = true;
	public bool playCheckboxSound;
	
	public GameObject target;
	private int thisTouchID = -1;
	private int swipeTouchID = -1;
	
	private Vector2 touchDown;
	
	// Use this for initialization
	void Start () {
		
		float vertExtent = Camera.mainCamera.orthographicSize;
		float theScreenVertical = Screen.height;
		theScreenVertical = theScreenVertical/2.0f;
		float aRatio = vertExtent/theScreenVertical;
		float horzExtent = Screen.width;
		// Full screen width in world units, so the collider spans the screen: 1024 pixels at ratio
		// 1 gives scale x 1024.
		horzExtent = horzExtent * aRatio; // ortho camera...
		
		Vector3 scaler = transform.localScale;
		scaler.x = horzExtent;
		transform.localScale = scaler;
		
		if(gameObject.collider == null) {
			print ("NO COLLIDER FOR BUTTON: " + name);
		}
		
		if(movementObject == null) {
			movementObject = gameObject;
		}
		if(target == null) {
			target = gameObject;
		}
		gameObject.tag = "touchable";
	}
	
	public override void singleTouch(BBTouchEvent touch){
		if(touch.touchedObject != gameObject) { return; }
		
		// A new touchIndex only records the start point, so a touch whose first event is also its
		// end never acts.
		if(thisTouchID != touch.touchIndex) {
			touchDown = touch.screenPosition;
			thisTouchID = touch.touchIndex;
			return;
		}
		
		float theXDiff = touchDown.x - touch.screenPosition.x;
		float theYDiff = touchDown.y - touch.screenPosition.y;
		
		// Vertical moves are checked first, so a diagonal over 40 pixels both ways toggles the
		// buttons instead of flipping. Screen y grows upward, so a negative difference means the
		// finger rose.
		if(Mathf.Abs(theYDiff) > 40f) {
			if(theYDiff < 0) {
				// swipe up
				swipeUp(thisTouchID);
			} else {
				// swipe down
				swipeDown(thisTouchID);
			}
		} else if (Mathf.Abs(theXDiff) > 40f) {
			if(theXDiff < 0) {
				// swipe right
				swipeRight(thisTouchID);
			} else {
				// swipe left
				swipeLeft(thisTouchID);
			}
			
		} else {
			// do normal stuff
			if(touch.phase==TouchPhase.Ended) {
				// A touch that swiped earlier and then drifted back within 40 pixels ends here
				// without also acting as a tap.
				if(swipeTouchID == thisTouchID) {
					thisTouchID = -1;
					swipeTouchID = -1;
					return;
				}
				thisTouchID = -1;
				// On a 1024-wide screen, x below 256 flips back and x above 768 flips forward.
				if(touch.screenPosition.x < Screen.width/4f) {
					BBNotificationServer.instance.postNotification("BBFlipBackward");
				} else if (touch.screenPosition.x > Screen.width - Screen.width/4f) {
					BBNotificationServer.instance.postNotification("BBFlipForward");
				} else {
					BBNotificationServer.instance.postNotification("BBTogglePageButtons");
				}
			}
		}
		
		// A touch that ends as a swipe is over too, so the next touch records its own start.
		if(touch.phase==TouchPhase.Ended) {
			thisTouchID = -1;
			swipeTouchID = -1;
		}
	}
	
	private void swipeDown(int theTouchID) {
		// Records the touch so one gesture posts only once while it keeps moving.
		if(swipeTouchID == theTouchID) { return; }
		swipeTouchID = theTouchID; // so I don't get the stuff below being called when I release the finger
		BBNotificationServer.instance.postNotification("BBTogglePageButtons");
	}
	
	private void swipeUp(int theTouchID) {
		if(swipeTouchID == theTouchID) { return; }
		swipeTouchID = theTouchID;
		BBNotificationServer.instance.postNotification("BBTogglePageButtons");
	}
	
	private void swipeLeft(int theTouchID) {
		if(swipeTouchID == theTouchID) { return; }
		swipeTouchID = theTouchID;
		BBNotificationServer.instance.postNotification("BBFlipForward");
	}
	
	private void swipeRight(int theTouchID) {
		if(swipeTouchID == theTouchID) { return; }
		swipeTouchID = theTouchID;
		BBNotificationServer.instance.postNotification("BBFlipBackward"); 
	}
}
