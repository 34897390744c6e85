using UnityEngine;

/// <summary>
/// The camera a popup window is seen and touched through. It takes touches while the popup is up,
/// and on the unpop removes the window and itself.
/// </summary>
public class BBPopupCamera : MonoBehaviour {

	public void startPopup() {
		camera.enabled = true;
		BBTouchController.instance.registerPopupCamera(camera);
	}

	public void startUnpop(GameObject window) {
		BBTouchController.instance.deregisterPopupCamera(camera);
		Destroy(window);
		Destroy(gameObject);
	}
}
