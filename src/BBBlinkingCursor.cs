/*
 * Flashes this object's renderer on and off every blinkSpeed seconds from Start, using a coroutine
 * that keeps running while the blink flag stays true.
 */
using UnityEngine;
using System.Collections;

public class BBBlinkingCursor : MonoBehaviour {

	// How fast do we blink?
	public float blinkSpeed = 0.25f;

	private bool blink;
	private Renderer localRenderer;
	
	void Start() {
		startBlinking();
	}
	
	
	private void startBlinking() {
		blink = true;
		StartCoroutine(doBlink());
	}
	
	private void stopBlinking() {
		blink = false;
	}
	private IEnumerator doBlink() {
		while(blink) {
			renderer.enabled = !renderer.enabled;
			yield return new WaitForSeconds(blinkSpeed);
		}
	}
}
