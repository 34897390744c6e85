/*
 * Hides a text mesh at start by zeroing its font material's alpha, then after fadeDelay raises
 * alpha to 1 over fadeTime in animFPS-sized steps.
 */
using UnityEngine;
using System.Collections;

public class BBFadeIn : MonoBehaviour {

	private TextMesh theText;
	public float fadeTime = 1.0f;
	public float fadeDelay = 1.0f;
	public float animFPS = 30.0f;

	// Use this for initialization
	void Start () {
		theText = (TextMesh)GetComponent(typeof(TextMesh));
		Color aColor = theText.font.material.color;
		aColor.a = 0.0f;
		theText.font.material.color = aColor;
		Invoke("startFade", fadeDelay);
	}

	public void startFade() {
		StartCoroutine(doFade());
	}
	
	private IEnumerator doFade() {
		float fStartTime = Time.time;
		float fLerpLength = fadeTime;
		float fCurrLerp = (Time.time-fStartTime) / fLerpLength;
		
		// Keeps the font material's RGB and restarts from zero alpha, even if something changed it
		// during the delay.
		Color currentColor = theText.font.material.color;
		currentColor.a = 0.0f;
		
		
		while(fCurrLerp <= 1.0) {
			fCurrLerp = (Time.time-fStartTime) / fLerpLength;
			currentColor.a = Mathf.Lerp(0.0f, 1.0f, fCurrLerp);
			theText.font.material.color = currentColor;
			
			yield return new WaitForSeconds(1.0f / animFPS);
		}
	}
}
