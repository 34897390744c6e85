using UnityEngine;

/// <summary>
/// A framed, labelled popup button; a tap on it sends buttonPressed(tag) to its delegate.
/// </summary>
public class BBPopupWindowButton : BBTouchable {

	public BBFrameMaker buttonFrame;
	public BBAutoSizeText buttonLabel;

	private GameObject buttonDelegate;
	private int buttonTag;

	public void setDetail(string label, int width) {
		buttonLabel.width = width;
		buttonLabel.setContent(label);
	}

	public void setDelegateAndTag(GameObject theDelegate, int tag) {
		buttonDelegate = theDelegate;
		buttonTag = tag;
	}

	/// <summary>
	/// Moves the button to position and sizes its frame and its touch area to width by height.
	/// </summary>
	public void updateFrame(float width, float height, Vector3 position) {
		transform.position = position;
		buttonFrame.width = width;
		buttonFrame.height = height;
		buttonFrame.updateFrame();
		((BoxCollider)collider).size = new Vector3(width, height, 1);
	}

	void doTouchUp() {
		buttonDelegate.SendMessage("buttonPressed", buttonTag, SendMessageOptions.DontRequireReceiver);
	}
}
