using UnityEngine;

/// <summary>
/// A framed message with one button. A press tells the popup camera to unpop this window.
/// </summary>
public class BBOneButtonPopupWindow : MonoBehaviour {

	public GameObject notificationDelegate;
	public GameObject popupCamera;
	public GameObject popupCameraPrefab;
	public BBPopupWindowButton button;
	public BBFrameMaker windowFrame;
	public BBMultiLineText detailLabel;
	public bool offsetForPortrait;
	public int topMargin = 20;
	public int bottomMargin = 20;
	public int buttonSideMargin = 20;
	public int buttonHeight = 40;

	public virtual void buttonPressed(int buttonTag) {
		popupCamera.SendMessage("startUnpop", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	public virtual void resizeFrame() {
		windowFrame.height = detailLabel.meshHeight() + topMargin + bottomMargin + buttonHeight;
		windowFrame.updateFrame();
	}

	public virtual void placeButtons() {
		Vector3 bposition = button.transform.position;
		bposition.y = transform.position.y - windowFrame.height / 2 + buttonHeight / 2f + bottomMargin;
		button.updateFrame(windowFrame.width - buttonSideMargin * 2, buttonHeight, bposition);
	}

	/// <summary>
	/// Centres the message across the window with its top topMargin below the frame's top.
	/// </summary>
	public void placeText() {
		Bounds textBounds = detailLabel.renderer.bounds;
		Vector3 position = detailLabel.transform.position;
		position.x += transform.position.x - textBounds.center.x;
		position.y += (transform.position.y + windowFrame.height / 2 - topMargin) - textBounds.max.y;
		detailLabel.transform.position = position;
	}
}
