using UnityEngine;

/// <summary>
/// Shows the down image on the button's sprite while it is pressed and the up image again when
/// the press ends, on the button or off it.
/// </summary>
public class BBPressDownState : MonoBehaviour {
	
	public string upStateKey;
	public string downStateKey;
	private BBSpriteController spriteController;
	private bool pressed;
	
	void Awake()
	{
		spriteController = (BBSpriteController)GetComponent(typeof(BBSpriteController));
	}
	
	public void doTouchDown()
	{
		pressed = true;
		spriteController.setAtlasKey(downStateKey);
	}
	
	public void doTouchUp()
	{
		pressed = false;
		spriteController.setAtlasKey(upStateKey);
	}
	
	/// <summary>
	/// A press released off the button gets no doTouchUp, so its end is seen here.
	/// </summary>
	void Update()
	{
		if (pressed && !Input.GetMouseButton(0) && Input.touchCount == 0)
		{
			doTouchUp();
		}
	}
}
