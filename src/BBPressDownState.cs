using UnityEngine;

/// <summary>
/// Shows the down image on the button's sprite while it is pressed and the up image again when
/// the press ends.
/// </summary>
public class BBPressDownState : MonoBehaviour {
	
	public string upStateKey;
	public string downStateKey;
	private BBSpriteController spriteController;
	
	public void doTouchDown()
	{
		buttonSprite().setAtlasKey(downStateKey);
	}
	
	public void doTouchUp()
	{
		buttonSprite().setAtlasKey(upStateKey);
	}
	
	BBSpriteController buttonSprite()
	{
		if (spriteController == null) {
			spriteController = (BBSpriteController)GetComponent(typeof(BBSpriteController));
		}
		return spriteController;
	}
}
