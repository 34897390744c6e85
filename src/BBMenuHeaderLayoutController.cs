/*
 * Lays out a menu header: a localized label between left and right decoration sprites, positioned
 * from the left edge of a row fullWidth wide, with config offsets and margins. layoutSubviews
 * scales the label, measures its width, then places the left sprite, the label and the right
 * sprite in that order. cropHeader then trims the sprites so the right one stops at the settings
 * column width. Both methods are virtual for subclasses.
 */
using UnityEngine;

public class BBMenuHeaderLayoutController : BBMenuButton {

    public TextMesh labelMesh;
    public BBSpriteController leftHand;
    public BBSpriteController rightHand;
    public float fullWidth = 320;
    
    private Vector3 leftSide;
    public string fontSizeKey = "unityMenuHeaderFontSize";
    public string leftOffsetKey = "unityMenuHeaderLeftOffset";
    
	public virtual void layoutSubviews () {
	
	    float labelFontScale = BBConfigManager.instance.floatForKey(this.fontSizeKey);
	    
	    this.labelMesh.gameObject.SendMessage("updateLocalContent",labelFontScale,SendMessageOptions.DontRequireReceiver);
	    this.labelMesh.gameObject.SendMessage("setContentScale",labelFontScale,SendMessageOptions.DontRequireReceiver);
	    this.labelMesh.gameObject.transform.localScale = new Vector3(labelFontScale,labelFontScale,labelFontScale);
	
        // Measured after rescaling, so the right sprite's placement uses the label's final width.
        float labelWidth = this.labelMesh.renderer.bounds.size.x;
        
        this.leftSide = Vector3.zero;
        // The row's left edge in local space, −160 with the default fullWidth of 320.
        this.leftSide.x -= this.fullWidth / 2;
        
        Vector3 pos = this.leftSide;
        // Shifts the left sprite by half its world width so its left side sits on the row edge.
        // For example, pixelWidth 40 with scaleFactor 1 puts its centre at −140.
        pos.x += this.leftHand.pixelWidth * this.leftHand.scaleFactor/2;
        pos += BBConfigManager.instance.vector3ForKey(this.leftOffsetKey);
        this.leftHand.transform.localPosition = pos;
        
        pos = this.leftSide;
        pos.x += BBConfigManager.instance.floatForKey("unityMenuHeaderTextLeftMargin");
        pos += BBConfigManager.instance.vector3ForKey("unityMenuHeaderTextOffset");
        this.labelMesh.gameObject.transform.localPosition = pos;
        
        pos = this.leftSide;
        // The right sprite follows the label: row edge + half its own width + left margin + label
        // width + right margin, plus a config offset.
        pos.x += this.rightHand.pixelWidth * this.rightHand.scaleFactor/2;
        pos.x += BBConfigManager.instance.floatForKey("unityMenuHeaderTextLeftMargin") + labelWidth;
        pos.x += BBConfigManager.instance.floatForKey("unityMenuHeaderTextRightMargin");
        pos += BBConfigManager.instance.vector3ForKey("unityMenuHeaderRightOffset");
        this.rightHand.transform.localPosition = pos;
	    
	    this.cropHeader();
	    
	    this.leftHand.updateMe();
	    this.rightHand.updateMe();
	}
	
	// Override for other than right justified.
	public virtual void cropHeader() {
        // World x of the left sprite's left side; rightSide below is the right sprite's left side.
        float leftSide = this.leftHand.transform.position.x - this.leftHand.pixelWidth * this.leftHand.scaleFactor / 2;
        float rightSide = this.rightHand.transform.position.x - this.rightHand.pixelWidth * this.rightHand.scaleFactor / 2;
        float columnSide = BBConfigManager.instance.floatForKey("unitySettingsColumnWidth");
        
        // How much of the right sprite fits before the column edge. For example, leftSide −160,
        // column 300 and rightSide 20 give 120; with a 200-wide sprite cropAmount is 0.6.
        float newWidth = (leftSide + columnSide) - rightSide;
	    float cropAmount = newWidth/(this.rightHand.pixelWidth * this.rightHand.scaleFactor);
	    this.rightHand.sprite.cropSprite(1f,cropAmount,1f,1f);
        this.rightHand.updateMe();
        
        // The left sprite's crop is a fixed fraction read from config rather than computed.
        float leftCrop = BBConfigManager.instance.floatForKey("unityMenuHeaderRightCropPercent");
        this.leftHand.sprite.cropSprite(1f,leftCrop,1f,1f);
        this.leftHand.updateMe();
        
	}
}
