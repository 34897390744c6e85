/*
 * Shows a text-only popup that closes itself. The text wraps 60 units narrower than the frame, and
 * the frame is sized to the text and margins only. A popup camera is then spawned and centred like
 * the other popups, and closePopup is scheduled after unpopDelay seconds. Closing goes through
 * buttonPressed(0), the inherited button path.
 */
using UnityEngine;

public class BBNoButtonPopup : BBOneButtonPopupWindow {
    
    public float unpopDelay = 3f;
    
    public virtual void popupWithContent(string content) {
        this.detailLabel.width = (int)this.windowFrame.width-60;
        this.detailLabel.setContent(content);
        this.resizeFrame();
        this.placeText();
        this.popupCamera = (GameObject)Instantiate(this.popupCameraPrefab);

        Vector3 cameraPos = this.popupCamera.transform.position;
        cameraPos.x = this.transform.position.x;
        cameraPos.y = this.transform.position.y;
        this.popupCamera.transform.localPosition = cameraPos;
        
        if (this.offsetForPortrait && Screen.width < Screen.height) {
            Vector3 offset = BBConfigManager.instance.vector3ForKey("unityPopupPortraitOffset");
            // The portrait offset is added to the centred position computed above.
            cameraPos += offset;
            this.popupCamera.transform.localPosition = cameraPos;
        }
        
        this.popupCamera.SendMessage("startPopup");
        // Invoke finds closePopup by name, so renaming that method stops the automatic close.
        base.Invoke("closePopup",this.unpopDelay);
    }
    
    public override void resizeFrame() {
        int mheight = this.detailLabel.meshHeight();
        
        this.windowFrame.height = mheight + this.topMargin + this.bottomMargin;
        
        this.windowFrame.updateFrame();
    }
    
    private void closePopup() {
        this.buttonPressed(0);
    }
}
