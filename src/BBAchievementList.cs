using UnityEngine;
using System.Collections.Generic;

// a list object that shows decrioptions of various achievements
public class BBAchievementList : BBMenuButton {
	public GameObject achievementItemPrefab;
	public float minimumHeight=100;

	public virtual void layoutSubviews(){
		List<BBAchievement>achievements=BBAchievementController.instance.itemAchievementList();
		
		// position each achievement at the top of the menu, at the very top, and move down each in succession
		Vector3 curPos=Vector3.zero;
		// The first row begins 50 units below the origin.
		curPos.y-=50;
		
		buttonHeight=0;
		List<GameObject>items=new List<GameObject>();
		foreach(BBAchievement achievement in achievements){
			GameObject newItem=(GameObject)Instantiate(achievementItemPrefab);
			newItem.transform.parent=transform;
			newItem.transform.localPosition=curPos;
			
			items.Add(newItem);

			BBAchievementItem script=(BBAchievementItem)newItem.GetComponent(typeof(BBAchievementItem));
			script.setAchievement(achievement);
			
			// Each row takes its measured height plus 10, with minimumHeight as the floor.
			float height=script.itemHeight()+10;
			if(height<minimumHeight){
				height=minimumHeight;
			}

			buttonHeight+=height;
			curPos.y-=height;
		}
		
		foreach(GameObject item in items){
			Vector3 itemPos=item.transform.position;
			// Every row is raised by half the total height, so the stack is centred vertically.
			itemPos.y+=buttonHeight/2;
			
			item.transform.position=itemPos;
			
			item.BroadcastMessage("updateMe",SendMessageOptions.DontRequireReceiver);
		}
	}
}
