/*
 * Steps a font size between minFontSize and maxFontSize, stores it in PlayerPrefs under
 * BBFontSize, shows it in sizeLabel, and posts BBUpdateFont so listeners can redraw. Start reads
 * the saved size, defaulting to 10.
 */
using UnityEngine;

public class BBFontSizeControl : BBMenuButton {

    public BBAutoSizeText sizeLabel;
    public BBAutoSizeText nameLabel;
    public float minFontSize = 5;
    public float maxFontSize = 15;
    
    private float fontSize;

	// Use this for initialization
	void Start () {
        fontSize = PlayerPrefs.GetFloat("BBFontSize",10);
        sizeLabel.setContent(""+fontSize);
	}
	
	public virtual void layoutSubviews () {
	    float fontScale = BBConfigManager.instance.floatForKey("unityMenuLabelFontScale");
	    // DontRequireReceiver lets the call pass silently if a label object lacks setContentScale.
	    this.sizeLabel.gameObject.SendMessage("setContentScale",fontScale,SendMessageOptions.DontRequireReceiver);
    	this.nameLabel.gameObject.SendMessage("setContentScale",fontScale,SendMessageOptions.DontRequireReceiver);
	}
	
	// Plus button pressed
	public void plusSize() {
        fontSize++;
	    // Clamps after incrementing. At 15 a press keeps 15, but it still saves and posts the
	    // notification.
	    if (fontSize > maxFontSize) fontSize = maxFontSize;
        PlayerPrefs.SetFloat("BBFontSize",fontSize);
        sizeLabel.setContent(""+fontSize);
        BBNotificationServer.instance.postNotification("BBUpdateFont");
	}
	
	// Minus button pressed
	public void minusSize() {
        fontSize--;
        // Clamps after decrementing. At the minimum of 5 a press keeps 5 and still saves and
        // posts.
        if (fontSize < minFontSize) fontSize = minFontSize;
        PlayerPrefs.SetFloat("BBFontSize",fontSize);
        sizeLabel.setContent(""+fontSize);
        BBNotificationServer.instance.postNotification("BBUpdateFont");
	}
}
