/*
 * Fades this renderer's material colour from startColor to endColor over fadeDuration seconds,
 * started after fadeDelay or by a direct call, then optionally destroys the object.
 */
using UnityEngine;
using System.Collections;

public class BBFade : MonoBehaviour {

	public bool fadeOnStart;
	public Color startColor = Color.grey;
	public Color endColor = Color.grey;
	public float fadeDuration = 1.0f;
	public bool destroyAfterFade = true;
	public float fadeDelay = 1.0f;

	// Use this for initialization
	void Start () {
		if(fadeOnStart) {
			Invoke("startFade", fadeDelay);
		}
	}
	
	
	public void startFade() {
		StartCoroutine(doFade(fadeDuration));
	}
	
	private IEnumerator doFade(float duration) {
			
		float fStartTime = Time.time;
		float fLerpLength = duration;
		float fCurrLerp = (Time.time-fStartTime) / fLerpLength;
		
		renderer.material.color = startColor;
		
		// Steps about 30 times a second; the pass after t exceeds 1 clamps to endColor before any
		// destruction.
		while(fCurrLerp <= 1.0) {
			fCurrLerp = (Time.time-fStartTime) / fLerpLength;
			renderer.material.color = Color.Lerp(startColor, endColor, fCurrLerp);
			
			yield return new WaitForSeconds(1.0f/30.0f);
		}
		
		if(destroyAfterFade) {
			Destroy(gameObject);
		}
	}
}
