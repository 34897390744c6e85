using UnityEngine;
using System.Collections.Generic;

// a list object that shows the artwork of various achievements
public class BBArtGalleryList : BBMenuButton {
	public GameObject achievementItemPrefab;
	public float minimumHeight=100;

	public virtual void layoutSubviews(){
		List<BBAchievement>achievements=BBAchievementController.instance.imageAchievementList();
		
		// position each achievement at the top of the menu, at the very top, and move down each in succession
		Vector3 curPos=Vector3.zero;
		// The first row sits 90 below the origin, lower than in the achievement list.
		curPos.y-=90;
		
		buttonHeight=0;
		List<GameObject>items=new List<GameObject>();
		foreach(BBAchievement achievement in achievements){
			GameObject newItem=(GameObject)Instantiate(achievementItemPrefab);
			newItem.transform.parent=transform;
			newItem.transform.localPosition=curPos;
			
			items.Add(newItem);

			BBGalleryItem script=(BBGalleryItem)newItem.GetComponent(typeof(BBGalleryItem));
			script.setAchievement(achievement);
			
			// The row step is the measured height plus 10, never less than minimumHeight.
			float height=script.itemHeight()+10;
			if(height<minimumHeight){
				height=minimumHeight;
			}

			buttonHeight+=height;
			curPos.y-=height;
		}
		
		foreach(GameObject item in items){
			Vector3 itemPos=item.transform.position;
			// Half the total height is added so the stack is centred on this object.
			itemPos.y+=buttonHeight/2;
			
			item.transform.position=itemPos;
			
			item.BroadcastMessage("updateMe",SendMessageOptions.DontRequireReceiver);
		}
	}
}
