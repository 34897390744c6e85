/*
 * Shows one achievement as a title and an icon. The title is the description up to its first
 * colon. The icon is the wall image with its path extension removed once the achievement is
 * gained. Otherwise it is a blank image from config, with a separate cover blank for the
 * achievement whose gameID matches coverAchievementID.
 */
using UnityEngine;

public class BBGalleryItem : MonoBehaviour {
    
    public BBSpriteController icon;
    public BBAutoSizeText title;
	
	public BBAchievement achievement;
	
	public void setAchievement(BBAchievement anAchievement) {
		this.achievement = anAchievement;
		// With no colon in the description, the whole description becomes the title.
		string[] titleComponents = anAchievement.description.Split(":"[0]);
		this.setTitle(titleComponents[0]);
		if (BBAchievementController.instance.hasGainedAchievement(BBAchievement.idKeyWithAchievement(this.achievement))) {
			string icon = BBSystemHelper.stringByRemovingPathExtension(anAchievement.wallImage);
			this.setIconKey(icon);
		} else {
			// See if this achievement is marked as cover
			string coverAchievementID = BBConfigManager.instance.stringForKey("coverAchievementID");
			if (coverAchievementID == this.achievement.gameID) {
				string blankIconKey = BBSystemHelper.stringByRemovingPathExtension(BBConfigManager.instance.stringForKey("achievementCoverBlank"));
				this.setIconKey(blankIconKey);
			} else {
				string blankIconKey = BBSystemHelper.stringByRemovingPathExtension(BBConfigManager.instance.stringForKey("achievementImageBlank"));
				this.setIconKey(blankIconKey);
			}
		}
	}
	
	public void setTitle(string content) {
	    // The title label is optional; without one only the icon is set.
	    if (this.title == null) return;
	    this.title.setContent(content);
	}
	
	public void setIconKey(string key) {
	    this.icon.setAtlasKey(key);
	}
	
	public float itemHeight() {
	    // Height in world units is pixelHeight × scaleFactor. For example, 50 × 2 gives 100.
	    return this.icon.pixelHeight * this.icon.scaleFactor;
	}
}
