/*
 * At start, scales a menu row's label to the configured label font scale and shifts the label,
 * plus the optional button and switch, by per-element offsets from config. Each moved object
 * receives updateMe so it can redraw in its new place.
 */
using UnityEngine;

public class BBMenuButtonLayoutController : BBMenuButton {
    
    public GameObject label;
    public GameObject button;
    public GameObject toggleSwitch;
    
    // Use this for initialization
	void Start () {
	    float fontScale = BBConfigManager.instance.floatForKey("unityMenuLabelFontScale");
	    this.label.SendMessage("setContentScale",fontScale,SendMessageOptions.DontRequireReceiver);
	    // The label's scale is also set directly, so a plain TextMesh label with no
	    // setContentScale receiver still scales.
	    this.label.transform.localScale = new Vector3(fontScale,fontScale,fontScale);
	    Vector3 offset = BBConfigManager.instance.vector3ForKey("unityMenuLabelOffset");
	    this.offsetObject(label,offset);
	    if (this.button != null) {
    	    offset = BBConfigManager.instance.vector3ForKey("unityMenuButtonOffset");
	        this.offsetObject(button,offset);
	    }
	    if (this.toggleSwitch != null) {
    	    offset = BBConfigManager.instance.vector3ForKey("unityMenuSwitchOffset");
	        this.offsetObject(toggleSwitch,offset);
	    }
	}
	
	private void offsetObject(GameObject theObject, Vector3 offset) {
        Vector3 thePosition = theObject.transform.position;
        // The offset is added to the current world position, so calling this again shifts the
        // object further.
        thePosition += offset;
        theObject.transform.position = thePosition;
        theObject.SendMessage("updateMe",SendMessageOptions.DontRequireReceiver);
	}
}
