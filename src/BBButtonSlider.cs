/*
 * Slides the page's button bars into view and back out in response to notifications. Start stores
 * the scene positions as the showing positions, parks the bars movementDistance above or below
 * them, and registers for show, hide and toggle notifications. Show and hide each run a coroutine
 * that eases the bars and the page marker toward their targets, and the areShowing flag decides
 * which of them may start. Non-game books move only the alternate bottom bar.
 */
using UnityEngine;
using System.Collections;

public class BBButtonSlider : MonoBehaviour {

	public GameObject topButtons;
	public GameObject bottomButtons;
	public GameObject bottomButtonsNonGame;
	public GameObject pageMarker;
	public float duration = 0.5f;
	public float movementDistance = 150f;
	public float animFPS = 30f;
	public bool nonGameBook;
	
	/// <summary>
	/// Changes only when an animation finishes, so it stays false until the first show completes.
	/// </summary>
	private bool areShowing;
	
	private Vector3 topShowingPosition;
	private Vector3 bottomShowingPosition;
	private Vector3 topParkingPosition;
	private Vector3 bottomParkingPosition;
	
	// Use this for initialization
	void Start () {
		topShowingPosition = topButtons.transform.position;
		bottomShowingPosition = bottomButtons.transform.position;
		
		topParkingPosition = topShowingPosition;
		topParkingPosition.y += movementDistance;
		topButtons.transform.position = topParkingPosition;
		
		bottomParkingPosition = bottomShowingPosition;
		bottomParkingPosition.y -= movementDistance;
		bottomButtons.transform.position = bottomParkingPosition;
		// The alternate bottom bar parks at the regular bottom bar's parking spot, not at one
		// derived from its own position.
		bottomButtonsNonGame.transform.position = bottomParkingPosition;

		// Lets sprites under each bar redraw at their moved positions; objects without a receiver
		// are skipped without error.
		bottomButtonsNonGame.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
		
		bottomButtons.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
		topButtons.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
		
		BBNotificationServer.instance.addObserver(gameObject, "BBHidePageButtons");
		BBNotificationServer.instance.addObserver(gameObject, "BBShowPageButtons");
		BBNotificationServer.instance.addObserver(gameObject, "BBTogglePageButtons");
	}
	
	public void BBTogglePageButtons() {
		toggle();
	}
	
	/// <summary>
	/// Showing is refused while the touch controller reports a popup; hiding never is.
	/// </summary>
	public void BBShowPageButtons() {
		if(!BBTouchController.instance.hasPopup) {
			startShow();
		}
	}
	
	public void BBHidePageButtons() {
		startHide();
	}
	
	
	public void startShow() {
		if(areShowing) { return; }
		StartCoroutine(doShow());
	}
	
	public void startHide() {
		if(!areShowing) { return; }
		StartCoroutine(doHide());
	}
	
	public void toggle() {
		if(areShowing) {
			startHide();
		} else {
			if(!BBTouchController.instance.hasPopup) {
				startShow();
			}
		}
	}
	
	private IEnumerator doShow() {
		
		float fStartTime = Time.time;
		float fLerpLength = duration;
		float fCurrLerp = (Time.time-fStartTime) / fLerpLength;
		
		while(fCurrLerp <= 1.0) {
			fCurrLerp = (Time.time-fStartTime) / fLerpLength;
			
			if(nonGameBook) {
				// Lerps from the current position each step, so the motion eases out: at t = 0.5
				// it covers half the remaining gap, and once t passes 1 it snaps onto the target.
				bottomButtonsNonGame.transform.position = Vector3.Lerp(bottomButtonsNonGame.transform.position, bottomShowingPosition, fCurrLerp);
				bottomButtonsNonGame.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
			} else {
				topButtons.transform.position = Vector3.Lerp(topButtons.transform.position, topShowingPosition, fCurrLerp);
				topButtons.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
				
				bottomButtons.transform.position = Vector3.Lerp(bottomButtons.transform.position, bottomShowingPosition, fCurrLerp);
				bottomButtons.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
			}
			
			// The page marker moves opposite to the bars, dropping to the bottom parking spot as
			// the bottom bar rises into its place.
			pageMarker.transform.position = Vector3.Lerp(pageMarker.transform.position, bottomParkingPosition, fCurrLerp);
			
			yield return new WaitForSeconds(1.0f / animFPS);
		}
		
		// set the flag
		areShowing = true;
	}
	
	private IEnumerator doHide() {
		float fStartTime = Time.time;
		float fLerpLength = duration;
		float fCurrLerp = (Time.time-fStartTime) / fLerpLength;
		
		while(fCurrLerp <= 1.0) {
			fCurrLerp = (Time.time-fStartTime) / fLerpLength;
			
			if(nonGameBook) {
				bottomButtonsNonGame.transform.position = Vector3.Lerp(bottomButtonsNonGame.transform.position, bottomParkingPosition, fCurrLerp);
				bottomButtonsNonGame.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
			} else {
				topButtons.transform.position = Vector3.Lerp(topButtons.transform.position, topParkingPosition, fCurrLerp);
				topButtons.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
				
				bottomButtons.transform.position = Vector3.Lerp(bottomButtons.transform.position, bottomParkingPosition, fCurrLerp);
				bottomButtons.BroadcastMessage("updateMe", SendMessageOptions.DontRequireReceiver);
			}
			
			// On hide the marker returns to the bottom bar's showing position.
			pageMarker.transform.position = Vector3.Lerp(pageMarker.transform.position, bottomShowingPosition, fCurrLerp);
			
			yield return new WaitForSeconds(1.0f / animFPS);
		}
		
		// set the flag
		areShowing = false;
	}
}
