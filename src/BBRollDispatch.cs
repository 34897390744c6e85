/*
 * Starts each kind of roll and records its result. Each start method instantiates a roll prefab,
 * wires it to the shared sheets, the dice thrower and this object as completion delegate, then
 * calls startRoll. The matching completion method turns the result into inventory items keyed by
 * the link's gameID. storyLink is set at the start and read at completion, so it must still hold
 * the link of the roll in progress. completeRoll tells the optional rollDelegate and switches back
 * to background music.
 */
using UnityEngine;
using System.Collections;

public class BBRollDispatch : MonoBehaviour
{
	public string delegateAction;
	public GameObject rollDelegate;
	
	public BBDiceThrower diceThrower;
	public BBGameController gameController;
	public BBStoryLink storyLink;
	public GameObject genericRollPrefab;
	public GameObject skillRollPrefab;
	public GameObject statRollPrefab;
	public GameObject combatRollPrefab;
	public GameObject createRollPrefab;
	public BBRollSheetController rollSheetController;
	public BBCombatSheetController combatSheetController;
	public BBCharacterCreateSheetController createSheetController;
	
	/////
	/////	BBCharacterCreateRollController
	/////
	public void startCreateRoll()
	{
		startCombatMusic();
		BBNotificationServer.instance.postNotification("BBHidePageButtons");
		GameObject obj=(GameObject)Instantiate(createRollPrefab);
		BBCharacterCreateRollController controller=(BBCharacterCreateRollController)obj.GetComponent(typeof(BBCharacterCreateRollController));
		controller.gameController=gameController;
		controller.completionAction="createRollDidComplete";
		controller.completionDelegate=gameObject;
		controller.diceThrower=diceThrower;
		controller.createSheet=createSheetController;
		controller.startRoll();	
	}
	
	public void createRollDidComplete(Hashtable rollInfo)
	{
		stopCombatMusic();
	}

	/////
	/////	BBCombatRollController
	/////
	public void startCombatRoll(BBCombatLink link)
	{
		startCombatMusic();
		storyLink=link;

		BBNotificationServer.instance.postNotification("BBHidePageButtons");
		GameObject obj=(GameObject)Instantiate(combatRollPrefab);
		BBCombatRollController controller=(BBCombatRollController)obj.GetComponent(typeof(BBCombatRollController));
		controller.gameController=gameController;
		controller.rollLink=link;
		controller.completionAction="combatRollDidComplete";
		controller.completionDelegate=gameObject;
		controller.diceThrower=diceThrower;
		controller.combatSheet=combatSheetController;
		controller.fitnessSheet=rollSheetController;
		controller.startRoll();	
	}
	
	
	public void combatRollDidComplete(Hashtable rollInfo)
	{
		string storyID=((BBRollLink)storyLink).gameID;
		// The item ID is the link gameID with the outcome appended, for example "r12" and "PASS"
		// give "r12PASS".
		string newItemID=storyID+(string)rollInfo["outcome"];
		BBInventoryItem item=new BBInventoryItem(newItemID,"roll",newItemID,1,0);
		gameController.character.pickupItem(item);
		pickupLinkItem(1); // the number "1" is intentionally hacky since these are pass/fail roll results
		completeRoll();
	}
	
	/////
	/////	BBGenericRollController
	/////
	public void startGenericRoll(BBRollLink link)
	{
		storyLink=link;
		startRollWithAction("genericRollDidComplete",genericRollPrefab);
	}
	
	/// <summary>
	/// Each setter is sent with DontRequireReceiver so a prefab without one skips it; startRoll is
	/// sent last, after all the wiring.
	/// </summary>
	public void startRollWithAction(string action, GameObject prefab)
	{
		startCombatMusic();
		BBNotificationServer.instance.postNotification("BBHidePageButtons");
		GameObject obj=(GameObject)Instantiate(prefab);
		obj.SendMessage("setRollSheetController",rollSheetController,SendMessageOptions.DontRequireReceiver);
		obj.SendMessage("setGameController",gameController,SendMessageOptions.DontRequireReceiver);
		obj.SendMessage("setLink",storyLink,SendMessageOptions.DontRequireReceiver);
		obj.SendMessage("setCompletionAction",action,SendMessageOptions.DontRequireReceiver);
		obj.SendMessage("setCompletionDelegate",gameObject,SendMessageOptions.DontRequireReceiver);
		obj.SendMessage("setDiceThrower",diceThrower,SendMessageOptions.DontRequireReceiver);
		obj.SendMessage("startRoll",SendMessageOptions.DontRequireReceiver);	
	}
	
	public void genericRollDidComplete(Hashtable rollInfo)
	{
		// A generic roll stores its total as the quantity of the link's item.
		pickupLinkItem((int)rollInfo["rollTotal"]);
		completeRoll();
	}

	public void startSkillRoll(BBSkillLink link)
	{
		storyLink=link;
		startRollWithAction("skillRollDidComplete",skillRollPrefab);
	}
	
	public void skillRollDidComplete(Hashtable rollInfo)
	{
		string storyID=((BBRollLink)storyLink).gameID;
		string newItemID=storyID+(string)rollInfo["outcome"];
		BBInventoryItem item=new BBInventoryItem(newItemID,"roll",newItemID,1,0);
		gameController.character.pickupItem(item);
		pickupLinkItem(1); // the number "1" is intentionally hacky since these are pass/fail roll results
		completeRoll();
	}
	
	public void startStatRoll(BBStatRollLink link)
	{
		storyLink=link; 
		startRollWithAction("statRollDidComplete",statRollPrefab);
	}
	
	public void statRollDidComplete(Hashtable rollInfo)
	{
		string statID=((BBStatRollLink)storyLink).statID;
		
		// The new stat value is the roll plus the link's base value, for example 9+6=15.
		int rollValue= ((int)rollInfo["rollTotal"]+((BBStatRollLink)storyLink).baseValue);
		gameController.character.pickupItemWithID(statID,rollValue);
		pickupLinkItem(1); // the number "1" is intentionally hacky since these are stat roll indicators, not actual stat values
		completeRoll();
	}
	
	public void pickupLinkItem(int quantity)
	{
		string storyID=((BBRollLink)storyLink).gameID;
		// The link's gameID item records that this roll happened, with the given quantity.
		BBInventoryItem item=new BBInventoryItem(storyID,"roll",storyID,quantity,0);
		gameController.character.pickupItem(item);
	}
	
	public void completeRoll()
	{
		// rollDelegate is optional; without it only the music changes.
		if(rollDelegate!=null)
		{
			rollDelegate.SendMessage(delegateAction);
		}
		stopCombatMusic();

	}

	private void startCombatMusic()
	{
			BBNotificationServer.instance.postNotification("BBCrossfadeToCombat");
	}
	
	private void stopCombatMusic()
	{
			BBNotificationServer.instance.postNotification("BBCrossfadeToBackground");		
	}

}
