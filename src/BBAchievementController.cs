using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps the gained achievements (saved under BBACHIEVEMENTS_ALLITEMS in the documents directory, so
/// they last between runs), lists the book's achievements and pops up the newly gained ones.
/// </summary>
public class BBAchievementController : MonoBehaviour
{
	private static BBAchievementController sharedInstance=null;
	/// <summary>
	/// The scene's controller, or a new one on its own object that lasts across scene loads.
	/// </summary>
	public static BBAchievementController instance
	{
		get
		{
			if(sharedInstance==null)
			{
				sharedInstance=FindObjectOfType(typeof(BBAchievementController)) as BBAchievementController;
				if(sharedInstance==null)
				{
					GameObject obj=new GameObject("BBAchievementController");
					sharedInstance=obj.AddComponent<BBAchievementController>();
				}
				DontDestroyOnLoad(sharedInstance.gameObject);
			}
			return sharedInstance;
		}
	}
	
	private ArrayList gainedKeys;
	private ArrayList achievementsToShow=new ArrayList();
	private GameObject popupDelegate;
	private string popupAction;
	
	private string savePath()
	{
		return BBSystemHelper.documentsDirectory()+BBConstants.BBACHIEVEMENTS_ALLITEMS;
	}
	
	/// <summary>
	/// The keys of the gained achievements, read from the save file on first use.
	/// </summary>
	private ArrayList gainedItems()
	{
		if(gainedKeys==null)
		{
			gainedKeys=new ArrayList();
			string saved=BBSystemHelper.stringWithContentsOfFile(savePath());
			if(saved!=null)
			{
				gainedKeys.AddRange(BBJSONParser.JsonDecode(saved) as ArrayList);
			}
		}
		return gainedKeys;
	}
	
	public void saveItems()
	{
		BBSystemHelper.saveStringToFile(BBJSONParser.JsonEncode(gainedItems()),savePath());
	}
	
	public bool hasGainedAchievement(string key)
	{
		return gainedItems().Contains(key);
	}
	
	/// <summary>
	/// Gains the achievement once; with showPopup a newly gained one waits for showPopupWithDelegate.
	/// </summary>
	public void gainAchievementWithID(string achievementID, bool showPopup)
	{
		if(hasGainedAchievement(achievementID))
		{
			return;
		}
		gainedItems().Add(achievementID);
		if(showPopup)
		{
			achievementsToShow.Add(new BBAchievement(BBGameController.instance.book.gameObjectWithID(achievementID)));
		}
	}
	
	/// <summary>
	/// Gains the image achievement whose wall image is this image (extensions ignored).
	/// </summary>
	public void gainAchievementWithImage(string image)
	{
		string imageKey=BBSystemHelper.stringByRemovingPathExtension(image);
		foreach(BBAchievement achievement in imageAchievementList())
		{
			if(BBSystemHelper.stringByRemovingPathExtension(achievement.wallImage)==imageKey)
			{
				gainAchievementWithID(BBAchievement.idKeyWithAchievement(achievement),false);
			}
		}
	}
	
	public List<BBAchievement> itemAchievementList()
	{
		return achievementsOfType(BBConstants.BBITEM_TYPE_ACHIEVEMENT);
	}
	
	public List<BBAchievement> imageAchievementList()
	{
		return achievementsOfType(BBConstants.BBITEM_TYPE_IMAGE_ACHIEVEMENT);
	}
	
	private List<BBAchievement> achievementsOfType(string type)
	{
		List<BBAchievement> list=new List<BBAchievement>();
		foreach(Hashtable bookObject in BBGameController.instance.book.gameObjectsOfType(type))
		{
			list.Add(new BBAchievement(bookObject));
		}
		return list;
	}
	
	public bool hasAchievementsToShow()
	{
		return achievementsToShow.Count>0;
	}
	
	/// <summary>
	/// One popup per achievement waiting to be shown, then the action is sent to the delegate.
	/// </summary>
	public void showPopupWithDelegate(GameObject theDelegate, string action)
	{
		popupDelegate=theDelegate;
		popupAction=action;
		showNextPopup();
	}
	
	public void showNextPopup()
	{
		if(achievementsToShow.Count==0)
		{
			popupDelegate.SendMessage(popupAction);
			return;
		}
		BBAchievement achievement=achievementsToShow[0] as BBAchievement;
		achievementsToShow.RemoveAt(0);
		// "Title:Description" is shown as the title over the description.
		string message=BBConfigManager.instance.stringForKey("achievement gained");
		message=message.Replace("<insert>",achievement.description.Replace(":","\n"));
		string button=BBConfigManager.instance.stringForKey("achievement finish");
		BBPopupController.instance.popupSingleButton(message,button,"showNextPopup",gameObject,true);
	}
}
