using UnityEngine;

/// <summary>
/// A popup that shows the text typed while it is up above its button; the button (or return)
/// sends inputAction with the text to the delegate.
/// </summary>
public class BBTextInputPopup : BBMultiButtonPopupWindow {

	public TextMesh inputLabel;
	public int inputHeight = 40;
	public string inputAction;

	private string inputText = "";
	private bool inputWasSent = false;

	void Update() {
		foreach (char c in Input.inputString) {
			if (c == '\b') {
				if (inputText.Length > 0) inputText = inputText.Substring(0, inputText.Length - 1);
			} else if (c == '\n' || c == '\r') {
				buttonPressed(0);
			} else {
				inputText += c;
			}
		}
		inputLabel.text = inputText;
	}

	public override void buttonPressed(int buttonTag) {
		if (inputWasSent) return;
		inputWasSent = true;
		notificationDelegate.SendMessage(inputAction, inputText, SendMessageOptions.DontRequireReceiver);
		popupCamera.SendMessage("startUnpop", gameObject, SendMessageOptions.DontRequireReceiver);
	}

	public override void resizeFrame() {
		base.resizeFrame();
		windowFrame.height += inputHeight;
		windowFrame.updateFrame();
	}

	public override void placeButtons() {
		base.placeButtons();
		Vector3 position = inputLabel.transform.position;
		position.x = transform.position.x;
		position.y = button.transform.position.y + buttonHeight / 2f + inputHeight / 2f;
		inputLabel.transform.position = position;
	}
}
