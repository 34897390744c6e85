/*
 * Moves the object's local position from one stored point to the other in a coroutine, then
 * messages a caller. gotoEnd and gotoStart only choose the direction, and the camera switches are
 * separate calls.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Slides its camera between startPosition and endPosition (local) over half a second, then sends
/// the given message to the given object.
/// </summary>
public class BBCameraAnimator : MonoBehaviour {

	public Vector3 startPosition;
	public Vector3 endPosition;

	public void turnCameraOn() {
		camera.enabled = true;
	}

	public void turnCameraOff() {
		camera.enabled = false;
	}

	public void gotoEnd(GameObject notificationDelegate, string delegateMessage) {
		StartCoroutine(tween(startPosition, endPosition, notificationDelegate, delegateMessage));
	}

	public void gotoStart(GameObject notificationDelegate, string delegateMessage) {
		StartCoroutine(tween(endPosition, startPosition, notificationDelegate, delegateMessage));
	}

	private IEnumerator tween(Vector3 fromPosition, Vector3 toPosition, GameObject notificationDelegate, string delegateMessage) {
		float fStartTime = Time.time;
		float fCurrLerp = 0f;
		while (fCurrLerp <= 1.0f) {
			fCurrLerp = (Time.time - fStartTime) / 0.5f;
			// Lerp clamps its factor, so the last pass, whose factor is just past 1 (for example
			// 1.07), lands exactly on toPosition.
			transform.localPosition = Vector3.Lerp(fromPosition, toPosition, fCurrLerp);
			yield return new WaitForSeconds(1.0f / 30f);
		}
		// DontRequireReceiver keeps a missing handler from raising an error.
		notificationDelegate.SendMessage(delegateMessage, SendMessageOptions.DontRequireReceiver);
	}
}
