using UnityEngine;

/// <summary>
/// Takes the touches BBTouchController hands to its object. By default sends "doTouchDown" when a
/// touch begins on the object and "doTouchUp" when it ends over the object again.
/// </summary>
public class BBTouchable : MonoBehaviour {

	public GameObject movementObject;

	public virtual void singleTouch(BBTouchEvent touch) {
		if (touch.phase == TouchPhase.Began) {
			gameObject.SendMessage("doTouchDown", SendMessageOptions.DontRequireReceiver);
		} else if (touch.phase == TouchPhase.Ended) {
			if (BBTouchController.instance.objectAtPosition(touch.screenPosition) == gameObject) {
				gameObject.SendMessage("doTouchUp", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
