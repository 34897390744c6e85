/*
 * Extends the one-button popup to hold any number of buttons, each tagged with its index into a
 * list of action names sent to the notification delegate. addButton reuses the inherited button
 * first and clones the prefab for the rest. popup wraps the text, grows the frame to fit the text
 * and all buttons, stacks the buttons, places the text, and spawns a popup camera centred on the
 * window. When the screen is taller than wide it also adds a portrait offset. Only the first press
 * after popup counts.
 */
using UnityEngine;
using System.Collections;

public class BBMultiButtonPopupWindow : BBOneButtonPopupWindow {
    
    public GameObject popupWindowButtonPrefab;

    /// <summary>
    /// Blocks further presses until popup runs again, so one popup fires at most one action.
    /// </summary>
    private bool buttonWasPressed = false;
    private ArrayList buttons = new ArrayList();
    private ArrayList buttonActions = new ArrayList();
    
    public string popupContent = "";
    
    public override void buttonPressed (int buttonTag) {
        if (this.buttonWasPressed) return;
        this.buttonWasPressed = true;
        // The tag indexes buttonActions, which addButton fills in the same order as buttons.
        this.notificationDelegate.SendMessage(this.buttonActions[buttonTag] as string,SendMessageOptions.DontRequireReceiver);
        this.popupCamera.SendMessage("startUnpop",base.gameObject,SendMessageOptions.DontRequireReceiver);
    }
    
    public void addButton(string buttonLabel, string buttonAction) {
        BBPopupWindowButton newButton;
        // The first added button is the window's own template button; later ones are prefab
        // clones.
        if (this.buttons.Count == 0) {
            newButton = this.button;
        } else {
            GameObject newButtonObject = (GameObject)Instantiate(this.popupWindowButtonPrefab,this.button.transform.position,this.button.transform.rotation);
            newButton = (BBPopupWindowButton)newButtonObject.GetComponent(typeof(BBPopupWindowButton));
            // Clones share the template's parent, so they move with the same hierarchy.
            newButton.transform.parent = this.button.transform.parent;
        }
        // Button labels wrap 40 units narrower than the frame.
        newButton.setDetail(buttonLabel,(int)this.windowFrame.width-40);
        // The tag is the count before Add, so it equals this button's index in both lists.
        newButton.setDelegateAndTag(this.gameObject,this.buttons.Count);
        newButton.name = buttonLabel;
        this.buttons.Add(newButton);
        this.buttonActions.Add(buttonAction);
    }
    
    public void popup() {
        this.detailLabel.width = (int)this.windowFrame.width-40;
        this.detailLabel.setContent(this.popupContent);
        // The frame is resized before placement, because placeButtons reads the new frame height.
        this.resizeFrame();
        this.placeButtons();
        this.placeText();
        this.popupCamera = (GameObject)Instantiate(this.popupCameraPrefab);
        
        Vector3 cameraPos = this.popupCamera.transform.position;
        cameraPos.x = this.transform.position.x;
        cameraPos.y = this.transform.position.y;
        // Only x and y are copied from the window; the camera keeps its prefab z.
        this.popupCamera.transform.localPosition = cameraPos;
        
        if (this.offsetForPortrait && Screen.width < Screen.height) {
            // Re-reads the position just assigned, then adds the portrait offset on top.
            cameraPos = this.popupCamera.transform.position;
            Vector3 offset = BBConfigManager.instance.vector3ForKey("unityPopupPortraitOffset");
            cameraPos += offset;
            this.popupCamera.transform.localPosition = cameraPos;
        }
        this.popupCamera.SendMessage("startPopup");
        // Re-arms pressing for this showing.
        this.buttonWasPressed = false;
    }
    
    public override void resizeFrame () {
        int mheight = this.detailLabel.meshHeight();
        
        // For example, text 40 high, top margin 20 and bottom margin 15 start the height at 75.
        this.windowFrame.height = mheight + this.topMargin + this.bottomMargin;
        
        for(int i = 0; i < this.buttons.Count; i++) {
            // Each button adds the template's frame height. With three 30-high buttons this gives
            // 165, and two gaps of 5 below make 175.
            this.windowFrame.height += this.button.buttonFrame.height;
        }
        if (this.buttons.Count > 1) {
            // Add intermediate spacing
            float buttonSpacing = BBConfigManager.instance.floatForKey("popupButtonPixelSpacing");
            // One gap between each pair of buttons.
            this.windowFrame.height += (int)((this.buttons.Count - 1) * buttonSpacing);
        }
        
        this.windowFrame.updateFrame();
    }
    
    public override void placeButtons() {
        float buttonSpacing = BBConfigManager.instance.floatForKey("popupButtonPixelSpacing");
        
        int bwidth = (int)(this.windowFrame.width) - (this.buttonSideMargin * 2);
        int bheight = this.buttonHeight;
        
        // Centre of the bottom row. For example, a window at y 0 with height 175, button height 30
        // and bottom margin 15 gives −87.5 + 15 + 15 = −57.5.
        float bposy = this.transform.position.y - this.windowFrame.height/2 + this.button.buttonFrame.height/2 + this.bottomMargin;
        // x and z come from the template button frame; only y is computed.
        Vector3 bposition = this.button.buttonFrame.gameObject.transform.position;
        bposition.y = bposy;
        // Stacks a reversed copy upward from the bottom margin, each row buttonHeight plus spacing
        // above the last, so the first button is on top.
        ArrayList stacked = new ArrayList(this.buttons);
        stacked.Reverse();
        foreach(BBPopupWindowButton aButton in stacked) {
            // Every button gets the same width and height, with bwidth leaving buttonSideMargin on
            // each side.
            aButton.updateFrame(bwidth,bheight,bposition);
            bposition.y += bheight + buttonSpacing;
        }
    }
}
