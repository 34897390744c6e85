/*
 * Fills one achievement row. The achievement's description is split into title and description
 * text, and the icon is the wall image once the achievement is gained, otherwise the configured
 * blank image. itemHeight then reports the row's rendered span so a list can stack rows.
 */
using UnityEngine;

public class BBAchievementItem : MonoBehaviour {
	public BBSpriteController icon;
	public BBAutoSizeText title;
	public BBMultiLineText description;
	private BBAchievement achievement;
	
	public void setAchievement(BBAchievement anAchievement){
		achievement=anAchievement;
		
		// Only the first two colon-separated parts are used. With no colon the whole string
		// becomes the title and the description is left unchanged.
		string[] components=anAchievement.description.Split(":"[0]);
		
		setTitle(components[0]);
		if(components.Length>1){
			setDescription(components[1]);
		}
		
		if(BBAchievementController.instance.hasGainedAchievement(BBAchievement.idKeyWithAchievement(achievement))){
			string artworkFileName=BBSystemHelper.stringByRemovingPathExtension(anAchievement.wallImage);
			setIconKey(artworkFileName);
		}else{
			string artworkFileName=BBSystemHelper.stringByRemovingPathExtension(BBConfigManager.instance.stringForKey("achievementBlank"));
			setIconKey(artworkFileName);
		}
	}


	public void setTitle(string content){
		if(title==null) return;
		title.setContent(content);
	}
	
	public void setDescription(string content){
		if(description==null) return;
		description.setContent(content);
	}
	
	public void setIconKey(string key){
		icon.setAtlasKey(key);
	}
	
	/// <summary>
	/// Measured from the top of the title's world-space bounds down to the bottom of the
	/// description's bounds.
	/// </summary>
	public float itemHeight(){
		float topOfTitle=title.renderer.bounds.max.y;
		float botOfDesc=description.renderer.bounds.min.y;
		
		float length=topOfTitle-botOfDesc;
		return length;
	}
}
