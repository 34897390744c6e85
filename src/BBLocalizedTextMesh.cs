using UnityEngine;

// Set on an AutoSizeText, MultiLineText or normal TextMesh
// to have the content automatically localized when
// it is loaded.  Replaces the text
// with a localized string based on a key.

public class BBLocalizedTextMesh : MonoBehaviour {
    public string key;
    
    private bool notUpdated = true;
    
    void Start() {
        if (this.notUpdated) this.updateLocalContent();
    }
    
    /// <summary>
    /// Clears notUpdated first so Start does not load the text again after an earlier call.
    /// </summary>
    public void updateLocalContent() {
        this.notUpdated = false;
        string localStr = BBConfigManager.instance.stringForKey(this.key);
        
        // Check for BBAutoSizeText
        BBAutoSizeText sizedText = (BBAutoSizeText)this.GetComponent(typeof(BBAutoSizeText));
        if (sizedText != null) {
            sizedText.setContent(localStr);
            return;
        }
        
        // Check for BBMultiLineText
        BBMultiLineText multiLineText = (BBMultiLineText)this.GetComponent(typeof(BBMultiLineText));
        if (multiLineText != null) {
            multiLineText.setContent(localStr);
            return;
        }
        
        // It's just a text mesh
        TextMesh theMesh = (TextMesh)this.GetComponent(typeof(TextMesh));
        theMesh.text = localStr;
    }
}
