/*
 * Supplies inline images for layout records from a pool of prefab instances that grows on demand.
 * imageForRecord looks up a record's value first in a name cache and then in imageMeta for size
 * and file name, while Start reads the size limits and the masking choice from config. clearCache
 * hides every pooled image and rewinds the pool, so later requests reuse the same objects for
 * other records.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BBLayoutImageManager : MonoBehaviour {
	
	public GameObject maskedImagePrefab;
	public GameObject nonMaskedImagePrefab;
	public string resourceDirectory = string.Empty;
	private Hashtable imageMap = new Hashtable();
	public Hashtable imageMeta; 
	private bool doMaskImages;
	public float maxImageWidth;
	public float maxImageHeight;
	private List<BBInlineImage> allImages = new List<BBInlineImage>();
		
	private int imageIndex;
		
	// Use this for initialization
	void Start () {
		maxImageWidth 		= BBConfigManager.instance.floatForKey("unityInlineImageMaxWidth");
		maxImageHeight 		= BBConfigManager.instance.floatForKey("unityInlineImageMaxHeight");
		
        doMaskImages		= BBConfigManager.instance.boolForKey("maskImages");
	}
	
	public void placeSpacerImage (Vector3 position) 
	{
		
	}
	
	public BBInlineImage imageForRecord(Hashtable record)
	{
		
		string imageName = string.Empty + record["value"];
		
		BBInlineImage image = imageMap[imageName] as BBInlineImage;
		
		if (image != null)
		{
			return image;
		}
		
		// imageMeta must be assigned before the first lookup that misses the cache; a name with no
		// metadata returns null without taking a pooled image.
		Hashtable imageMetaData = imageMeta[imageName] as Hashtable;
		
		if (imageMetaData == null)
		{
			return null;
		}
		
		image = nextImage();
		image.maxWidth = maxImageWidth;
		image.maxHeight = maxImageHeight;
		image.imageWidth 		= BBSystemHelper.intFromHashObject(imageMetaData["width"]);
		image.imageHeight 		= BBSystemHelper.intFromHashObject(imageMetaData["height"]);
		image.imageName			= imageMetaData["imageName"] as string;
		image.resourceDirectory = resourceDirectory;
		image.loadTexture();
		
		imageMap[imageName] = image;
		
		// Set on every fetch because a pooled object keeps whatever collider state its previous
		// use left.
		if (BBGameController.instance.nonGameBook)
		{
			image.gameObject.collider.enabled = false;
		}
		else
		{
			image.gameObject.collider.enabled = true;
		}
		return image;
		
	}
	
	/// <summary>
	/// Hands out the image at imageIndex and advances it, instantiating only when the index has
	/// reached the end of the pool. For example, after clearCache with five pooled images, the next
	/// five calls reuse them and the sixth instantiates.
	/// </summary>
	public BBInlineImage nextImage()
	{
		if (allImages.Count <= imageIndex)
		{

			GameObject imageObject;
			if (doMaskImages) {
				imageObject = (GameObject)Instantiate(maskedImagePrefab);
			}
			else
			{
				imageObject = (GameObject)Instantiate(nonMaskedImagePrefab);
			}

			BBInlineImage newImage = (BBInlineImage)imageObject.GetComponent(typeof(BBInlineImage));
			allImages.Add(newImage);
		}
		BBInlineImage image = allImages[imageIndex];
		image.gameObject.active = true;
		imageIndex++;
		return image;
	}

	public void clearCache()
	{
		foreach (BBInlineImage image in allImages)
		{
			image.gameObject.active = false;
		}
		imageMap.Clear();
		imageIndex = 0;
	}
}
