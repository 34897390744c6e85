using UnityEngine;

/// <summary>
/// Sits on a link button beside its BBTouchable; a tap that ends on the button presses the link.
/// </summary>
public class BBStoryLinkAction : MonoBehaviour {
	
	public BBMasterLayout linkDelegate;
	public BBStoryLink storyLink;
	
	public void doTouchUp()
	{
		linkDelegate.linkPressed(storyLink);
	}
}
