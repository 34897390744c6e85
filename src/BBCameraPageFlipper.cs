/*
 * Animates a page turn by squeezing a camera's viewport to nothing while a narrow page-edge sprite
 * sweeps across. setup fits the camera to the page's aspect ratio, centred, remembers that rect
 * and position, and hides the sprite. Each flip coroutine collapses the view, slides the camera
 * and sprite, and then hides the sprite again. The camera stays collapsed after a flip until reset
 * restores the saved rect and position.
 */
using UnityEngine;
using System.Collections;

public class BBCameraPageFlipper : MonoBehaviour {
	
	public Camera pageFlipCam;
	public BBSpriteController pageCell;
	public float duration = 0.5f;
	public float animFPS = 30f;
	public float pageWidth = 1024f;
	public float pageHeight = 768f;
	
	private Rect resetRect;
	private Vector3 resetPosition;
	private float pageCellWidth;
	
	// Use this for initialization
	void Start () {
		setup();
	}
	
	public void setup() {
		if(pageFlipCam == null) {
			pageFlipCam = (Camera)GetComponent(typeof(Camera));
		}
		// The width captured here is the peak width every flip grows the sprite to.
		pageCellWidth = pageCell.pixelWidth;
		float pageAspect = pageWidth/pageHeight;
		// Viewport fraction that gives the page's aspect: a 1136x640 view for a 1024x768 page
		// gives 640 * 1.333 = 853, a ratio of 0.751 and an x offset of 0.124.
		float newViewWidth = pageFlipCam.pixelHeight * pageAspect;
		float newViewRatio = newViewWidth/pageFlipCam.pixelWidth;
		
		resetRect = pageFlipCam.rect;
		resetRect.width = newViewRatio; // modify
		resetRect.x = (1.0f-newViewRatio)/2.0f; // move over
		resetPosition = pageFlipCam.transform.localPosition;
		
		// The edge sprite stays hidden until a flip shows it.
		pageCell.hide();
	}
	
	public void reset() {
		pageFlipCam.rect = resetRect;
		pageFlipCam.transform.localPosition = resetPosition;
	}
	
	public void doFlipForward() {
		StartCoroutine(flipForward());
	}
	public void doFlipBackward() {
		StartCoroutine(flipBackward());
	}
	/// <summary>
	/// A forward flip keeps the rect's x, so the view closes toward its left edge while the camera
	/// slides left; portrait uses half the page width, which is -512 for 1024.
	/// </summary>
	private IEnumerator flipForward() {
		float startWidth = resetRect.width;
		float endWidth = 0;
		// The camera slide starts from local x 0, not from the saved position.
		float startX = 0;
		float endX = -512f;
		float startCell = 512;
		float endCell = -620;
		// if it's portrait
		if(Screen.height > Screen.width) {
			endX = pageWidth/-2f;
			startCell = -endX;
			endCell = endX-100f;
		}
		float startPixelWidth = 5f;
		float fullPixelWidth = pageCellWidth;
		
		float fStartTime = Time.time;
		float fLerpLength = duration;
		float fCurrLerp = (Time.time-fStartTime) / fLerpLength;
	
		Rect cameraRect = pageFlipCam.rect;
		Vector3 position = pageFlipCam.transform.localPosition;
		Vector3 pageCellPosition = new Vector3(startCell, 0, 0);
		pageCell.show();
		pageCell.transform.localPosition = pageCellPosition;
		
		pageCell.updateMe();
		
		while(fCurrLerp <= 1.0) {
			fCurrLerp = (Time.time-fStartTime) / fLerpLength;
			
			cameraRect.width = Mathf.Lerp(startWidth, endWidth, fCurrLerp);
			pageFlipCam.rect = cameraRect;
			
			position.x = Mathf.Lerp(startX, endX, fCurrLerp);
			pageFlipCam.transform.localPosition = position;
			
			// The edge sprite widens from 5 pixels to its full width by the halfway point, then
			// narrows back in mirror image, so t = 0.25 and t = 0.75 give the same width.
			if(fCurrLerp > 0.5f) {
				// second half of animation
				pageCell.pixelWidth = Mathf.Lerp(fullPixelWidth, startPixelWidth, (fCurrLerp-0.5f)*2f);
			} else {
				// first half of animation
				pageCell.pixelWidth = Mathf.Lerp(startPixelWidth, fullPixelWidth, fCurrLerp*2f);
			}
							
			pageCellPosition.x = Mathf.Lerp(startCell, endCell, fCurrLerp);
			pageCell.transform.localPosition = pageCellPosition;
			pageCell.updateMe();
			
			yield return new WaitForSeconds(1.0f / animFPS);
		}
		// hide the cell
		pageCell.hide();
	}
	private IEnumerator flipBackward() {
		float startWidth = resetRect.width;
		float endWidth = 0;
		float startCamX = resetRect.x;
		// Moving x to the old right edge while the width shrinks closes the view toward the right
		// instead.
		float endCamX = resetRect.width + resetRect.x;
		float startPixelWidth = 5f;
		float fullPixelWidth = pageCellWidth;
		
		float startX = 0;
		float endX = 512f;
		// Backward flips sweep the edge sprite from left to right, from -620 to 560 in landscape.
		float startCell = -620;
		float endCell = 560;
		// if it's portrait
		if(Screen.height > Screen.width) {
			endX = pageWidth/2f;
			startCell = -(endX+100f);
			endCell = endX+50f;
		}
		
		float fStartTime = Time.time;
		float fLerpLength = duration;
		float fCurrLerp = (Time.time-fStartTime) / fLerpLength;
	
		Rect cameraRect = pageFlipCam.rect;
		Vector3 position = pageFlipCam.transform.localPosition;
		Vector3 pageCellPosition = new Vector3(startCell, 0, 0);
		pageCell.show();
		pageCell.transform.localPosition = pageCellPosition;
		
		pageCell.updateMe();
		
		while(fCurrLerp <= 1.0) {
			fCurrLerp = (Time.time-fStartTime) / fLerpLength;
			
			cameraRect.width = Mathf.Lerp(startWidth, endWidth, fCurrLerp);
			cameraRect.x = Mathf.Lerp(startCamX, endCamX, fCurrLerp);
			pageFlipCam.rect = cameraRect;
			
			position.x = Mathf.Lerp(startX, endX, fCurrLerp);
			pageFlipCam.transform.localPosition = position;
			
			if(fCurrLerp > 0.5f) {
				// second half of animation
				pageCell.pixelWidth = Mathf.Lerp(fullPixelWidth, startPixelWidth, (fCurrLerp-0.5f)*2f);
			} else {
				// first half of animation
				pageCell.pixelWidth = Mathf.Lerp(startPixelWidth, fullPixelWidth, fCurrLerp*2f);
			}
			
			pageCellPosition.x = Mathf.Lerp(startCell, endCell, fCurrLerp);
			pageCell.transform.localPosition = pageCellPosition;
			pageCell.updateMe();
			yield return new WaitForSeconds(1.0f / animFPS);
		}
		// hide the cell
		pageCell.hide();
	}
}
