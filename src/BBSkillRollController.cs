/*
 * Runs a skill test against one of the character's stat items. It finds the item from the link's
 * statID, shows the item's name and value on the sheet, and rolls blue dice. The test passes when
 * the total is below the stat value. The outcome goes into rollInfo for the dispatcher.
 */
using UnityEngine;

public class BBSkillRollController : BBGenericRollController
{
	BBInventoryItem statItem;
	
	public override void startRoll()
	{
		// Fetched before base.startRoll because the setupRollSheet call inside it reads statItem.
		statItem=gameController.character.inventoryItem(((BBSkillLink)rollLink).statID);
		base.startRoll();
	}
	
	public override void setupRollSheet()
	{
		rollSheetController.reset();
		string note=BBConfigManager.instance.stringForKey("skill roll note");
		// Looks for a stat-specific icon first and falls back to the generic "SheetIcon" key when
		// none exists.
		string atlasKey=BBConfigManager.instance.atlasKeyForKey(statItem.gameID+"SheetIcon");
		if(atlasKey==null)
		{
			atlasKey=BBConfigManager.instance.atlasKeyForKey("SheetIcon");
		}
		rollSheetController.showBase(note,atlasKey);
		Debug.Log("stat item "+statItem.inventoryDescription());
		rollSheetController.showSkill(statItem.name.ToUpper(),statItem.quantity);
	}
	
	public override void showFirstStatus()
	{
		string message=BBConfigManager.instance.stringForKey("skill roll intro");
		string buttonText=BBConfigManager.instance.stringForKey("tap to roll");
		BBPopupController.instance.popupSingleButton(message,buttonText,"firstTap",gameObject,true);
	}
	
	public override void firstTap()
	{
		rollWithNumberOfDice(diceCount,BBConstants.BBDICE_COLOR.BBDICE_COLOR_BLUE.ToString(),"rollComplete");		
	}
	
	public override void rollComplete()
	{
		string message;
		string button;
		// Strictly less than: with a stat of 8, a roll of 7 passes and a roll of 8 fails.
		if(diceResultsTotal<statItem.quantity)
		{
			message=BBConfigManager.instance.stringForKey("skill roll pass");
			rollInfo["outcome"]="PASS";
			button=BBConfigManager.instance.stringForKey("skill roll pass finish");			
		}
		else
		{
			message=BBConfigManager.instance.stringForKey("skill roll fail");	
			rollInfo["outcome"]="FAIL";
			button=BBConfigManager.instance.stringForKey("skill roll fail finish");
		}
		message=message.Replace("<insert>",""+diceResultsTotal);
		BBPopupController.instance.popupSingleButton(message,button,"finalTap",gameObject,true);
	}
}
