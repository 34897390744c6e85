/*
 * Shows a Resources texture on this object's renderer and sizes the object through its scale,
 * using the image's own size or a smaller one that fits maxWidth and maxHeight with the aspect
 * ratio kept. imageWidth, imageHeight and imageName must be set before loadTexture; with
 * loadFromConfig, Start builds the directory from the configured gamebook prefix.
 */
using UnityEngine;
using System;

public class BBInlineImage : MonoBehaviour {
	
	public float imageWidth;
	public float imageHeight;

	public float finalWidth;
	public float finalHeight;
	public bool showAtStart;
	public bool loadFromConfig;
	
	public string resourceDirectory = String.Empty;
	public string imageName = String.Empty;
	public float maxWidth = 300;
	public float maxHeight = 500;
	
	// Use this for initialization
	void Start () {
		
		if (loadFromConfig)
		{
			string gamebookPrefix 	= BBConfigManager.instance.stringForKey("gamebookPrefix");
			resourceDirectory 				= "GAML/" + gamebookPrefix + "/";

		}
		if (showAtStart)
		{
			loadTexture();
		}
	}
	
	public void loadTexture()
	{
		setSize();
		Texture obj 	= Resources.Load(resourceDirectory + imageName) as Texture;
		transform.localScale 		= new Vector3(finalWidth, finalHeight, 1);		
		renderer.material.mainTexture 	= obj;
	}
	
	void setSize()
	{
				
		finalWidth = imageWidth;
		finalHeight = imageHeight;

		// An image at or over a limit falls through, but the factor below is then at most 1, so
		// images are never enlarged.
		if (imageWidth < maxWidth && imageHeight < maxHeight){			
				return;
			}
		
		// The tighter of the two fits sets the scale. For example, 600x400 with maxWidth 300 gives
		// 0.5, so it becomes 300x200.
		float scaledTo = Math.Min(maxWidth / imageWidth, maxHeight / imageHeight);
				
		finalWidth *= scaledTo;
		finalHeight *= scaledTo;
	}
}
