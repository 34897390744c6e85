/*
 * Registers its object for the BBCloseBackingPanel notification at start and destroys that object
 * when it arrives.
 */
using UnityEngine;

public class BBBackingPanel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		BBNotificationServer.instance.addObserver(this.gameObject,"BBCloseBackingPanel");
    }
    
    void Update () {
    }
    
    public void BBCloseBackingPanel() {
        Destroy(this.gameObject);
    }
}
