using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the alpha of its renderer's colour in (0 to 1) or out (1 to 0) over half a second.
/// </summary>
public class BBFader : MonoBehaviour {

	public void startFade() {
		startFadeIn(true);
	}

	public void startFadeIn(bool fadeIn) {
		if (fadeIn) {
			StartCoroutine(doFade(0f, 1f));
		} else {
			StartCoroutine(doFade(1f, 0f));
		}
	}

	private IEnumerator doFade(float start, float finish) {
		float fStartTime = Time.time;
		float fCurrLerp = 0f;
		Color currentColor = renderer.material.color;
		while (fCurrLerp <= 1.0f) {
			fCurrLerp = (Time.time - fStartTime) / 0.5f;
			currentColor.a = Mathf.Lerp(start, finish, fCurrLerp);
			renderer.material.color = currentColor;
			yield return new WaitForSeconds(1.0f / 30f);
		}
	}
}
