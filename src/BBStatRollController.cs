/*
 * Rolls a new value for a stat that the book names by the link's statID. The stat's name is read
 * from the book object and used on the sheet and in the popups. After the roll, the sheet shows
 * the total plus the link's baseValue.
 */
using UnityEngine;
using System.Collections;

public class BBStatRollController : BBGenericRollController
{
	private string statName;
		
	public override void startRoll()
	{
		// The name is read before base.startRoll because setupRollSheet and showFirstStatus both
		// use it.
		Hashtable statObject=gameController.book.gameObjectWithID(((BBStatRollLink)rollLink).statID);
		statName=statObject["name"] as string;
		base.startRoll();
	}
	
	public override void setupRollSheet()
	{
		rollSheetController.reset();
		string note=BBConfigManager.instance.stringForKey("stat roll note");
		note=note.Replace("<insert>",statName);
		string atlasKey=BBConfigManager.instance.atlasKeyForKey("randomSheetIcon");
		rollSheetController.showBase(note,atlasKey);
		rollSheetController.showTitle(statName.ToUpper());
	}
	
	public override void showFirstStatus()
	{
		string message=BBConfigManager.instance.stringForKey("stat roll intro");
		string buttonText=BBConfigManager.instance.stringForKey("tap to roll");
		message=message.Replace("<insert>",statName);
		BBPopupController.instance.popupSingleButton(message,buttonText,"firstTap",gameObject,true);
	}
	
	public override void firstTap()
	{
		rollWithNumberOfDice(diceCount,BBConstants.BBDICE_COLOR.BBDICE_COLOR_BLUE.ToString(),"rollComplete");		
	}
	
	public override void rollComplete()
	{
		string message=BBConfigManager.instance.stringForKey("stat roll final");
		string button=BBConfigManager.instance.stringForKey("roll finish");
		message=message.Replace("<insert>",""+diceResultsTotal);
		BBPopupController.instance.popupSingleButton(message,button,"finalTap",gameObject,true);
		// This matches the value the dispatcher stores, for example a total of 7 with baseValue 6
		// shows 13.
		rollSheetController.showSkill(statName.ToUpper(),(diceResultsTotal+((BBStatRollLink)rollLink).baseValue));
	}
}
