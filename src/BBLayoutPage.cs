using UnityEngine;
using System.Collections;

/// <summary>
/// One laid-out page: the words, images and link buttons placed on it. Only the page being read
/// has its objects active.
/// </summary>
public class BBLayoutPage {
	
	public ArrayList items = new ArrayList();
	
	public void addItem(GameObject item)
	{
		items.Add(item);
	}
	
	public bool isEmpty()
	{
		return items.Count == 0;
	}
	
	public void show()
	{
		foreach (GameObject item in items)
		{
			item.SetActiveRecursively(true);
			item.SendMessage("updateMe", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void hide()
	{
		foreach (GameObject item in items)
		{
			item.SetActiveRecursively(false);
		}
	}
}
