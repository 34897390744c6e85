/*
 * Waits for a BBShowInventory notification, then spawns the landscape or portrait inventory prefab
 * according to screen shape (a square screen counts as portrait) and destroys itself.
 */
using UnityEngine;

public class BBInventoryCreator : MonoBehaviour {
	public GameObject landscapePrefab;
	public GameObject portraitPrefab;

	// Use this for initialization
	void Start () {
		BBNotificationServer.instance.addObserver( gameObject, "BBShowInventory" );
	}
	
	void BBShowInventory () {
		if (Screen.width > Screen.height) {
			Instantiate( landscapePrefab );
		}
		else {
			Instantiate( portraitPrefab );
		}
		
		Destroy( gameObject );
	}
}
