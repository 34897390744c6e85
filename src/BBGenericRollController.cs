/*
 * Base roll controller for the book's roll types, configured through setter methods before
 * startRoll. startRoll builds the sheet and shows a popup whose button calls firstTap.
 * rollWithNumberOfDice either throws physical dice or, with quick dice on, produces random values
 * after a short delay. rollDidFinishWithValues totals and sorts the values, awards achievements
 * and then sends the stored action back to this object. finalTap sends rollInfo to the completion
 * delegate and destroys this object; subclasses override individual steps.
 */
using UnityEngine;
using System.Collections;

public class BBGenericRollController : MonoBehaviour
{
	public BBGameController gameController;
	public BBDiceThrower diceThrower;

	public BBRollLink rollLink;
	public BBRollSheetController rollSheetController;
	public int diceCount=6;
	/// <summary>
	/// The last roll sorted in descending order, with its sum and highest value.
	/// </summary>
	protected ArrayList diceResults=new ArrayList();
	protected int diceResultsTotal;
	protected int diceResultsBiggest;
	
	/// <summary>
	/// The method name sent to this object once the current roll finishes; it is cleared after use,
	/// so each roll fires it once.
	/// </summary>
	public string diceRollDidFinishAction;
	public string completionAction;
	public GameObject completionDelegate;
	
	/// <summary>
	/// Passed to the completion delegate; notifyDelegate always sets "rollTotal", and subclasses
	/// may add "outcome".
	/// </summary>
	protected Hashtable rollInfo=new Hashtable();
	
	public void setLink(BBRollLink aLink)
	{
		rollLink=aLink;
	}
	
	public void setDiceThrower(BBDiceThrower thrower)
	{
		diceThrower=thrower;
	}
	
	
	public void setRollSheetController(BBRollSheetController controller)
	{
		rollSheetController=controller;
	}
	
	public void setCompletionDelegate(GameObject cdo)
	{
		completionDelegate=cdo;
	}
	public void setCompletionAction(string action)
	{
		completionAction=action;
	}

	
	public void setGameController(BBGameController controller)
	{
		gameController=controller;
	}
	
	public virtual void setupRollSheet()
	{
		rollSheetController.reset();
		string atlasKey=BBConfigManager.instance.atlasKeyForKey("randomSheetIcon");
		rollSheetController.showBase(BBConfigManager.instance.stringForKey("roll note"),atlasKey);
		rollSheetController.showTitle(BBConfigManager.instance.stringForKey("roll title"));
	}
	
	public virtual void startRoll()
	{
		setupRollSheet();
		// The dice count comes from the link and overrides the inspector value.
		diceCount=rollLink.diceCount;
		showFirstStatus();
		rollSheetController.slideIn();
	}
	
	public virtual void showFirstStatus()
	{
		string message=BBConfigManager.instance.stringForKey("roll intro");
		string buttonText=BBConfigManager.instance.stringForKey("tap to roll");
		BBPopupController.instance.popupSingleButton(message,buttonText,"firstTap",gameObject,true);
	}
	
	public virtual void firstTap()
	{
		rollWithNumberOfDice(diceCount,BBConstants.BBDICE_COLOR.BBDICE_COLOR_GREEN.ToString(),"rollComplete");		
	}
	
	public virtual void rollComplete()
	{
		string message=BBConfigManager.instance.stringForKey("roll final");
		string button=BBConfigManager.instance.stringForKey("roll finish");
		message=message.Replace("<insert>",""+diceResultsTotal);
		BBPopupController.instance.popupSingleButton(message,button,"finalTap",gameObject,true);
	}
	
	public virtual void finalTap()
	{
		// The dice are cleaned up and the delegate notified before this object is destroyed at the
		// end of the method.
		cleanupDice();
		notifyDelegate();
		rollSheetController.slideOut();
		Destroy(gameObject);		
	}
	
	// when this is called, the dice will quit animating
	public void cleanupDice()
	{
		diceThrower.reset();
	}
	
	public virtual void notifyDelegate()
	{
		if(completionDelegate==null)
		{
			return;
		}
		rollInfo["rollTotal"]=diceResultsTotal;
		completionDelegate.SendMessage(completionAction,rollInfo);
	}

	public ArrayList randomDiceValues(int diceCount)
	{
		ArrayList results=new ArrayList();
		for(int i=0; i<diceCount; i++)
		{
			// The integer upper bound is exclusive, so each value is 1 to 6.
			int diceValue=Random.Range(1,7);
			results.Add(diceValue);
		}
		return results;
	}
		
	/// <summary>
	/// Holds the count across the Invoke call, which cannot pass arguments.
	/// </summary>
	private int quickDiceCount;
	
	public void rollWithNumberOfDice(int diceCount, string colorKey, string action)
	{
		cleanupDice();
		diceRollDidFinishAction=action;
		// The quick dice path uses the count as given; only the thrown-dice path below caps it at
		// 6.
		if(PlayerPrefs.GetInt("BBQuickdiceOn",0)==1)
		{
			quickDiceCount=diceCount;
			Invoke("quickdiceRoll",0.25f);
			return;
		}
		if(diceCount>6)
		{
			diceCount=6;
		}
		diceThrower.setDiceColorKey(colorKey);
		// The thrower reports back to this gameObject.
		diceThrower.rollDelegate=gameObject;
		diceThrower.throwDice(diceCount);
	}
	
	public void quickdiceRoll()
	{
		rollDidFinishWithValues(randomDiceValues(quickDiceCount));
	}
	
	public void rollDidFinishWithValues(ArrayList rolledResults)
	{
		diceResults.Clear();
		diceResultsTotal=0;
		int numberOfSixes=0;
		int numberOfOnes=0;
		diceResultsBiggest=0;
		// Example: 6,6,6,2 gives a total of 20, highest 6 and three sixes, which triggers the
		// lucky achievement.
		foreach(int v in rolledResults)
		{
			diceResults.Add(v);
			diceResultsTotal+=v;
			if(v==6)
			{
				numberOfSixes++;
			}
			if(v==1)
			{
				numberOfOnes++;
			}
			if(  v>diceResultsBiggest)
			{
				diceResultsBiggest=v;
			}
		}
		// Three or more sixes, or three or more ones below, each award an achievement.
		if(numberOfSixes>2)
		{
			string achievementID=BBConfigManager.instance.stringForKey("luckyRollerAchievementGameID");
			BBAchievementController.instance.gainAchievementWithID(achievementID,true);
		}
		if(numberOfOnes>2)
		{
			string achievementID=BBConfigManager.instance.stringForKey("unluckyRollerAchievementGameID");
			BBAchievementController.instance.gainAchievementWithID(achievementID,true);
		}
		
		// Sorting ascending and then reversing gives descending order: [2,6,3] becomes [6,3,2].
		diceResults.Sort();
		diceResults.Reverse();
		reportValuesToSheet();
		
		// When achievements are pending, their popup calls completeRoll when dismissed; otherwise
		// it runs at once.
		if(BBAchievementController.instance.hasAchievementsToShow())
		{
			BBAchievementController.instance.showPopupWithDelegate(gameObject,"completeRoll");
		}
		else
		{
			completeRoll();
		}
	}
	
	public void completeRoll()
	{
		// Null once an action has fired, so a repeated call does nothing.
		if(diceRollDidFinishAction!=null)
		{
			gameObject.SendMessage(diceRollDidFinishAction, SendMessageOptions.DontRequireReceiver);
		}
		diceRollDidFinishAction=null;
	}
	
	public virtual void reportValuesToSheet()
	{
		rollSheetController.setDiceValues(diceResults);
	}
}
