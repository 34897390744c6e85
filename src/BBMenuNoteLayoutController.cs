/*
 * Lays out a note row by scaling its label to the menu label font scale and setting the row height
 * to the label's rendered height plus 10, without the header's sprite placement or cropping.
 */
using UnityEngine;

public class BBMenuNoteLayoutController : BBMenuHeaderLayoutController {
    public override void layoutSubviews () {
        float labelFontScale = BBConfigManager.instance.floatForKey("unityMenuLabelFontScale");
        this.labelMesh.gameObject.SendMessage("setContentScale",labelFontScale,SendMessageOptions.DontRequireReceiver);
        this.labelMesh.gameObject.transform.localScale = new Vector3(labelFontScale,labelFontScale,labelFontScale);
        
        this.buttonHeight = labelMesh.renderer.bounds.size.y + 10;
    }
}
