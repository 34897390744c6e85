/*
 * Displays the character sheet during creation. reset hides every child that handles "hide",
 * clears the value fields and sets the stat labels from config. The roll controller fills the
 * fields and shows the dice sprites. slideIn and slideOut move the sheet with the camera animator,
 * which calls the named method back on this object when it finishes.
 */
using UnityEngine;
using System.Collections;

public class BBCharacterCreateSheetController : MonoBehaviour
{
	public BBCameraAnimator cameraAnimator;
	
	public BBSpriteController sheetBase;
	
	public BBAutoSizeText characterName;
	
	public BBAutoSizeText characterNameLabel;
	public BBAutoSizeText sheetLabel;
	public BBAutoSizeText lifeLabel;
	public BBAutoSizeText lifeValue;
	public BBAutoSizeText talentLabel;
	public BBAutoSizeText talentValue;
	public BBAutoSizeText defLabel;
	public BBAutoSizeText defValue;
	public BBAutoSizeText offLabel;
	public BBAutoSizeText offValue;

	public BBAutoSizeText vitBase;
	public BBAutoSizeText fitBase;
	public BBAutoSizeText noviceFitBase;
	
	public BBAutoSizeText offBase;
	public BBAutoSizeText defBase;

	public BBSpriteController[] vitDice;
	public BBSpriteController[] fitDice;
	
	public void reset()
	{
		cameraAnimator.turnCameraOff();
		// Sends "hide" to this object and all its children; DontRequireReceiver stops children
		// that have no hide method from raising an error.
		gameObject.BroadcastMessage("hide",SendMessageOptions.DontRequireReceiver);
		vitBase.setContent("");
		fitBase.setContent("");
		offBase.setContent("");
		defBase.setContent("");
		noviceFitBase.setContent("");

		offValue.setContent("");
		defValue.setContent("");
		talentValue.setContent("");
		lifeValue.setContent("");

		// Labels are uppercased config strings, all scaled by the same config font scale.
		lifeLabel.setContentUppercase(BBConfigManager.instance.stringForKey("default life"));
		talentLabel.setContentUppercase(BBConfigManager.instance.stringForKey("default talent"));
		defLabel.setContentUppercase(BBConfigManager.instance.stringForKey("default defend"));
		offLabel.setContentUppercase(BBConfigManager.instance.stringForKey("default attack"));
		int fontScale=BBConfigManager.instance.intForKey("unityCharacterCreateLabelFontScale");
		lifeLabel.setContentScale(fontScale);
		talentLabel.setContentScale(fontScale);
		defLabel.setContentScale(fontScale);
		offLabel.setContentScale(fontScale);
	}
	
	public void setVitDice(ArrayList values)
	{
		// Value i goes to vitDice[i] with an atlas key such as "5dice"; the array needs at least
		// as many sprites as dice rolled, which is four on Classic.
		for(int i=0; i<values.Count; i++)
		{
			vitDice[i].setAtlasKey(""+values[i]+"dice");
			vitDice[i].show();
		}
	}
	
		public void setFitDice(ArrayList values)
	{
		for(int i=0; i<values.Count; i++)
		{
			fitDice[i].setAtlasKey(""+values[i]+"dice");
			fitDice[i].show();
		}
	}	


	public void showBase()
	{
		sheetBase.show();
	}
	
	/// <summary>
	/// Resetting on Start keeps the sheet hidden until a creation roll shows it.
	/// </summary>
	private void Start(){
		reset();
	}

	public void slideIn()
	{
		cameraAnimator.turnCameraOn();
		// The camera animator calls cameraDidFinishAnimatingIn on this object when it reaches the
		// end.
		cameraAnimator.gotoEnd(gameObject,"cameraDidFinishAnimatingIn");
	}
	
	public void slideOut()
	{
		cameraAnimator.gotoStart(gameObject, "cameraDidFinishAnimatingOut");
	}
	
	public void cameraDidFinishAnimatingIn()
	{
		
	}
	
	public void cameraDidFinishAnimatingOut()
	{
		// Slide-out only turns the camera off; clearing the sheet is left to the next reset.
		cameraAnimator.turnCameraOff();
	}
	
	
}
