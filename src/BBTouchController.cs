using UnityEngine;
using System.Collections;

/// <summary>
/// Reads the touches (or mouse button 0 when there are none) each frame, finds the object under a
/// touch when it begins and hands every event of that touch to the object's BBTouchables. While a
/// popup camera is registered, hits are looked for through the newest one.
/// </summary>
public class BBTouchController : MonoBehaviour {

	private static BBTouchController sharedInstance = null;
	public static BBTouchController instance {
		get {
			if (sharedInstance == null) {
				sharedInstance = FindObjectOfType( typeof(BBTouchController) ) as BBTouchController;
				if (sharedInstance == null) {
					Debug.Log( "Could not locate a BBTouchController object. You have to have exactly one BBTouchController in the scene." );
				}
			}
			return sharedInstance;
		}
	}

	private ArrayList popupCameras = new ArrayList();
	// finger id -> the object the touch began on, and -> the touch's serial number
	private Hashtable touchedObjects = new Hashtable();
	private Hashtable touchIndexes = new Hashtable();
	private int touchCount = 0;

	public bool hasPopup {
		get { return popupCameras.Count > 0; }
	}

	public void registerPopupCamera(Camera popupCamera) {
		popupCameras.Add(popupCamera);
	}

	public void deregisterPopupCamera(Camera popupCamera) {
		popupCameras.Remove(popupCamera);
	}

	void Update() {
		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				handleTouch(touch.fingerId, touch.position, touch.phase);
			}
			return;
		}
		// The mouse counts as one finger, id -1.
		Vector2 mousePosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButtonDown(0)) {
			handleTouch(-1, mousePosition, TouchPhase.Began);
		} else if (Input.GetMouseButton(0)) {
			handleTouch(-1, mousePosition, TouchPhase.Moved);
		}
		if (Input.GetMouseButtonUp(0)) {
			handleTouch(-1, mousePosition, TouchPhase.Ended);
		}
	}

	private void handleTouch(int fingerID, Vector2 position, TouchPhase phase) {
		if (phase == TouchPhase.Began) {
			touchCount++;
			touchIndexes[fingerID] = touchCount;
			touchedObjects[fingerID] = objectAtPosition(position);
		}
		GameObject touchedObject = touchedObjects[fingerID] as GameObject;
		if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) {
			touchedObjects.Remove(fingerID);
		}
		if (touchedObject == null) { return; }

		BBTouchEvent touch = new BBTouchEvent();
		touch.touchedObject = touchedObject;
		touch.touchIndex = (int)touchIndexes[fingerID];
		touch.screenPosition = position;
		touch.phase = phase;
		foreach (BBTouchable touchable in touchedObject.GetComponents(typeof(BBTouchable))) {
			touchable.singleTouch(touch);
		}
	}

	/// <summary>
	/// The object whose collider is nearest under the screen point, seen through the newest popup
	/// camera while there is one, else the main camera; null when nothing is there.
	/// </summary>
	public GameObject objectAtPosition(Vector2 position) {
		Camera theCamera = Camera.mainCamera;
		if (hasPopup) {
			theCamera = popupCameras[popupCameras.Count - 1] as Camera;
		}
		RaycastHit hit;
		if (Physics.Raycast(theCamera.ScreenPointToRay(new Vector3(position.x, position.y, 0)), out hit)) {
			return hit.collider.gameObject;
		}
		return null;
	}
}
