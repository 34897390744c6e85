/*
 * Plays a one-shot bookmark animation in the menu camera's view: an optional fade in, a timed
 * slide and turn from the start pose to the end pose, an optional fade out, then sprite deletion.
 * Start converts the inspector positions into camera-local coordinates and runs step1. Each step
 * starts a coroutine that, when done, calls the next step by name through SendMessage on this
 * object. The fade and tween coroutines advance at animFPS rather than every frame.
 */
using UnityEngine; 
using System.Collections;

public class BBBookmarkAnimator : MonoBehaviour {

	public Vector3 startPosition;
	public Vector3 endPosition;
	public Vector3 startRotation;
	public Vector3 endRotation;
	public float animTime = 1.0f;
	public float animFPS = 15.0f;
	public bool fadeIn;
	public bool fadeOut = true;
	public float fadeTime = 1.0f;
	private BBSpriteController sprite;

	// Use this for initialization
	void Start () {
		sprite = (BBSpriteController)GetComponent(typeof(BBSpriteController));
		GameObject theCamera = GameObject.FindWithTag("MenuCamera");
		if(theCamera == null) {
			print ("CANNOT FIND MENU CAM FOR BOOKMARK ANIM");
		}
		transform.parent = theCamera.transform;
		// World units per screen pixel, found as ortho half-height over half the screen height,
		// e.g. 384 / (768/2) = 1.
		float aPointerHeight = theCamera.camera.orthographicSize;
		float aScreenVertical = Screen.height;
		aScreenVertical = aScreenVertical/2.0f;
		float aRatio = aPointerHeight/aScreenVertical;
		
		aScreenVertical = aPointerHeight;	
		
		float aPointerWidth = Screen.width;
		aPointerWidth = aPointerWidth/2.0f;
		aPointerWidth = aPointerWidth * aRatio;
		
		// Shifts both poses so inspector values are measured from the view's top-left corner; at
		// 1024x768 with ratio 1 this adds (-512, +384).
		startPosition.y += aScreenVertical;
		startPosition.x -= aPointerWidth;
		
		endPosition.y += aScreenVertical;
		endPosition.x -= aPointerWidth;

		transform.localPosition = startPosition;
		transform.eulerAngles = startRotation;
		sprite.updateMe();
		
		step1();
	}
	public void step1() {
		if(fadeIn) {
			// do fade
			StartCoroutine(doFade(0.0f, 1.0f, gameObject, "step2"));
		} else {
			step2();
		}
	}
	public void step2() {
		gotoEnd(animTime, gameObject, "step3");
	}
	public void step3() {
		if(fadeOut) {	
			// do fade
			StartCoroutine(doFade(1.0f, 0.0f, gameObject, "step4"));
		} else {
			step4();
		}
	}
	public void step4() {
		sprite.deleteSprite();
	}
	
	public void gotoEnd(float time, GameObject notificationDelegate, string delegateMessage) {
		StartCoroutine(tween(startPosition, startRotation, endPosition, endRotation, time, notificationDelegate, delegateMessage));
	}
	
	/// <summary>
	/// The loop runs one pass after t exceeds 1, and Lerp clamps t, so the last step lands exactly
	/// on the end pose. Angles are lerped per axis, so going from 350 to 10 turns the long way
	/// through 180.
	/// </summary>
	private IEnumerator tween(Vector3 startPos, Vector3 startRot, Vector3 endPos, Vector3 endRot, float duration, GameObject notificationDelegate, string delegateMessage) {
		float fStartTime = Time.time;
		float fLerpLength = duration;
		float fCurrLerp = (Time.time-fStartTime) / fLerpLength;
		
		transform.localPosition = startPos;
		transform.eulerAngles = startRot;
		sprite.updateMe();
		
		while(fCurrLerp <= 1.0) {
			fCurrLerp = (Time.time-fStartTime) / fLerpLength;
			transform.localPosition = Vector3.Lerp(startPos, endPos, fCurrLerp);

			transform.eulerAngles = Vector3.Lerp(startRot, endRot, fCurrLerp);
			
			sprite.updateMe();
			
			yield return new WaitForSeconds(1.0f / animFPS);
		}
		// send notification
		notificationDelegate.SendMessage(delegateMessage);
	}
	
	private IEnumerator doFade(float start, float finish, GameObject notificationDelegate, string delegateMessage) {
		float fStartTime = Time.time;
		float fLerpLength = fadeTime;
		float fCurrLerp = (Time.time-fStartTime) / fLerpLength;
		
		// Keeps the sprite's RGB and animates only alpha.
		Color currentColor = sprite.spriteColor;
		currentColor.a = start;
		
		while(fCurrLerp <= 1.0) {
			fCurrLerp = (Time.time-fStartTime) / fLerpLength;
			
			currentColor.a = Mathf.Lerp(start, finish, fCurrLerp);
			sprite.updateSpriteColor(currentColor);
			
			yield return new WaitForSeconds(1.0f / animFPS);
		}
		// send notification
		notificationDelegate.SendMessage(delegateMessage);
	}
}
