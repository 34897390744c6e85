using UnityEngine;

/// <summary>
/// The touch area of a scroll bar: clickedOn is true from a touch's start on it to its end.
/// setScrollPoint moves scrollContent up by the point (0 top to 1 bottom) times scrollLength.
/// </summary>
public class BBScrollController : BBTouchable {

	public bool clickedOn;
	public Transform scrollContent;
	public float scrollLength;

	private bool hasTopPosition = false;
	private Vector3 topPosition;

	public override void singleTouch(BBTouchEvent touch) {
		if (touch.phase == TouchPhase.Began) {
			clickedOn = true;
		} else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
			clickedOn = false;
		}
	}

	public void setScrollPoint(float scrollPoint) {
		if (!hasTopPosition) {
			topPosition = scrollContent.localPosition;
			hasTopPosition = true;
		}
		scrollContent.localPosition = topPosition + Vector3.up * (scrollPoint * scrollLength);
		scrollContent.gameObject.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
	}
}
