/*
 * Pops up one image from Resources over a black backdrop, starting both faders and routing touches
 * to a popup camera while it shows. A touch-up deregisters that camera, runs the faders again and
 * destroys the whole object a second later.
 */
using UnityEngine;
using System;

public class BBFullScreenImage : MonoBehaviour {
	
	public BBFader blackBackdrop;
	public BBFader imageFader;
	public BBInlineImage image;
	public Camera popupCamera;
	public bool showOnStart;
	
	public string resourceDirectory = String.Empty;
	public string imageName = String.Empty;
	
	// Use this for initialization
	void Start () {
		if (showOnStart)
		{
			showImage();
		}
	}
	
	public void showImage()
	{
		image.resourceDirectory = resourceDirectory;
		image.imageName = imageName;
		image.loadTexture();

		BBTouchController.instance.registerPopupCamera(popupCamera);
		
		blackBackdrop.startFade();
		imageFader.startFade();
	}
	
	// respond to tap inside art or on backdrop
	void doTouchUp()
	{
		print("close!!");
		BBTouchController.instance.deregisterPopupCamera(popupCamera);
		
		blackBackdrop.startFadeIn(false);
		imageFader.startFadeIn(false);
		
		// The delay lets the faders run before the object is destroyed.
		Invoke("delayedDestroy", 1);
	}
	
	void delayedDestroy()
	{
		Destroy(gameObject);
	}
}
