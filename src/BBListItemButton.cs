/*
 * Pairs an auto-sized label with a button sprite placed right after the label text. Presses are
 * forwarded to a delegate object by sending the stored action name with the stored key as its
 * argument.
 */
using UnityEngine;

public class BBListItemButton : MonoBehaviour {

    public BBSpriteController button;
    public GameObject buttonDelegate;
    public string buttonAction;
    public string buttonKey;
    public BBAutoSizeText buttonLabel;
    
    public void setButtonLabel(string content) {
        this.buttonLabel.setContent(content);
        Vector3 buttonPosition = this.buttonLabel.gameObject.transform.position;
        // Centres the button at label x + text width + half the button width + 2. For example, a
        // label at x 0, text 80 wide and a 20-wide button give a centre of 92.
        buttonPosition.x += this.buttonLabel.textWidth() + this.button.pixelWidth / 2 + 2;
        this.button.gameObject.transform.position = buttonPosition;
        this.button.updateMe();
    }
    
    public void setButtonDelegate(GameObject obj) {
        this.buttonDelegate = obj;
    }
    
    public void setButtonAction(string action) {
        this.buttonAction = action;
    }
    
    public void setButtonKey(string key) {
        this.buttonKey = key;
    }
    
    public void notifyDelegate() {
        // With no delegate set, a press sends nothing.
        if (this.buttonDelegate != null) {
            this.buttonDelegate.SendMessage(this.buttonAction,this.buttonKey,SendMessageOptions.DontRequireReceiver);
        }
    }
	
}
